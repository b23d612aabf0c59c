/*
 * Declares async get and set of client credentials, where get may return null.
 */
namespace Fenlevan.Edge.Server.Authentication;

using System.Threading.Tasks;

public interface IClientCredentialStore
{
    ValueTask<ClientCredentials?> GetClientCredentialsAsync();
    Task SetClientCredentialsAsync(ClientCredentials credentials);
}
