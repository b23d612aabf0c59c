namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

public partial interface IWirelessNetworkManager
{
    /// <summary>
    /// Yields the visible wireless networks on each pass; disposing it ends the monitoring.
    /// </summary>
    public interface IWirelessNetworkMonitor : IAsyncEnumerable<WirelessNetworks>, IDisposable
    {
    }
}
