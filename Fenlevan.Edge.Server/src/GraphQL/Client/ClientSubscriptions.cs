/*
 * Streams the client registration status to subscribers by polling the credential store every five
 * seconds, starting with an immediate event.
 */
using System.Runtime.CompilerServices;
using HotChocolate;
using HotChocolate.Authorization;
using HotChocolate.Subscriptions;
using HotChocolate.Types;
using Fenlevan.Edge.Server.Authentication;

namespace Fenlevan.Edge.Server.GraphQL.Client;

public class ClientStatusEvent
{
    public bool IsRegistered { get; set; }
    public DateTime Timestamp { get; set; }
}

[ExtendObjectType(OperationTypeNames.Subscription)]
public class ClientSubscriptions
{
    [Subscribe(With = nameof(ClientStatusSubscription))]
    public ClientStatusEvent OnClientStatusChanged([EventMessage] ClientStatusEvent @event)
    {
        return @event;
    }

    private static async IAsyncEnumerable<ClientStatusEvent> ClientStatusSubscription(
        ITopicEventReceiver receiver,
        [Service] IClientCredentialStore credentialStore,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        // Stops once cancelled; the delay below ends without throwing on cancellation, so the loop
        // check ends the stream instead of an exception.
        while (!cancellationToken.IsCancellationRequested)
        {
            yield return new ClientStatusEvent
            {
                IsRegistered = await credentialStore.GetClientCredentialsAsync() is not null,
                Timestamp = DateTime.UtcNow
            };
            
            await Task.Delay(5000, cancellationToken).ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
        }
    }
}
