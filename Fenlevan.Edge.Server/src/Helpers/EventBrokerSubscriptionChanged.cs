namespace Fenlevan.Edge.Server.Helpers;

using System;

/// <summary>
/// Provides data for a changed event broker subscription.
/// </summary>
public class EventBrokerSubscriptionChanged : EventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EventBrokerSubscriptionChanged"/> class.
    /// </summary>
    /// <param name="state">The subscription state.</param>
    public EventBrokerSubscriptionChanged(object state)
    {
        // Carries the object that was passed to Subscribe, so handlers can tell which subscription
        // was added or removed.
        State = state;
    }

    /// <summary>
    /// Gets or sets the subscription state.
    /// </summary>
    public object State { get; set; }
}
