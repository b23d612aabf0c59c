/*
 * Authenticates the StrawberryShake GraphQL websocket connections by putting a bearer token in the
 * connection-init payload. On each connection init, it asks the client-credentials token manager
 * for an access token and sends it as an Authorization entry. The open and close events do
 * nothing.
 */
using Fenlevan.Edge.Server.Authentication;
using StrawberryShake.Transport.WebSockets;

namespace Fenlevan.Edge.Server.GraphQLClient;

internal class WebSocketConnectionInterceptor : ISocketConnectionInterceptor
{
    private readonly ClientCredentialsTokenManager clientCredentialsTokenManager;

    public WebSocketConnectionInterceptor(ClientCredentialsTokenManager clientCredentialsTokenManager)
        => this.clientCredentialsTokenManager = clientCredentialsTokenManager;

    public async ValueTask<object?> CreateConnectionInitPayload(ISocketProtocol protocol, CancellationToken cancellationToken)
    {
        // A token is requested for every init, so a reconnect sends whatever token the manager
        // returns at that time.
        var token = await clientCredentialsTokenManager.GetAccessTokenAsync(cancellationToken).ConfigureAwait(false);
        return new Dictionary<string, string>
        {
            {
                "Authorization", $"Bearer {token}"
            }
        };
    }

    public void OnConnectionClosed(ISocketClient client)
    {
    }

    public void OnConnectionOpened(ISocketClient client)
    {
    }
}
