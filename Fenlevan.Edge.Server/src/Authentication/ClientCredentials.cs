namespace Fenlevan.Edge.Server.Authentication;

/// <summary>
/// The credentials the hub hands out when the vehicle registers.
/// </summary>
public record ClientCredentials(string ClientId, string ClientSecret);
