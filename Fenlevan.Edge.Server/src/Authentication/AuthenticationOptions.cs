/*
 * Holds the authentication authority read from the Authentication configuration section.
 */
namespace Fenlevan.Edge.Server.Authentication;

public class AuthenticationOptions
{
    public const string SectionName = "Authentication";

    public required string Authority { get; set; }
}
