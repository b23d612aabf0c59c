/*
 * Lets a GraphQL WebSocket connection through only when its HTTP context carries an authenticated
 * user. Otherwise, including when there is no HTTP context, the connection is rejected. For an
 * authenticated user it stores a UserState wrapping the request principal in the connection's
 * context data, then hands off to the default session handling.
 */
using HotChocolate;
using HotChocolate.AspNetCore;
using HotChocolate.AspNetCore.Subscriptions;
using HotChocolate.AspNetCore.Subscriptions.Protocols;

namespace Fenlevan.Edge.Server.Authentication;

public class AuthenticationSocketInterceptor : DefaultSocketSessionInterceptor
{
    public const string HTTP_CONTEXT_WEBSOCKET_AUTH_KEY = "websocket-auth-token";

    public override async ValueTask<ConnectionStatus> OnConnectAsync(ISocketSession session, IOperationMessagePayload connectionInitMessage, CancellationToken cancellationToken = default)
    {
        if (session.Connection.HttpContext is {} httpContext)
        {
            if (httpContext.User.Identity?.IsAuthenticated ?? false)
            {
                // This is stored before the base handler runs, so the user state is already in
                // place when that handler decides the final status.
                session.Connection.ContextData["HotChocolate.Authorization.UserState"] = new UserState(httpContext.User, true);

                return await base.OnConnectAsync(session, connectionInitMessage, cancellationToken);
            }
        }

        return ConnectionStatus.Reject();
    }

    private class Payload : Dictionary<string, string>
    {
        public Payload() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
