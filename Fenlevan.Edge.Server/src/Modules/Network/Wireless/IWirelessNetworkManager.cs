/*
 * Declares async application of a wireless configuration and retrieval of a monitor, and because
 * it is partial it may span several declarations.
 */
namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

using System.Threading;
using System.Threading.Tasks;

public partial interface IWirelessNetworkManager
{
    public Task ConfigureNetwork(WirelessNetworkConfiguration configuration, CancellationToken cancellationToken = default);

    public IWirelessNetworkMonitor GetWirelessNetworkMonitor();
}
