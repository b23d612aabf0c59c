/*
 * Streams snapshots of nearby wireless access points from NetworkManager over the system D-Bus.
 * Enumeration opens its own connection, keeps devices of type 2, then scans them all in parallel
 * through the manager and yields one merged collection per round until cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Fenlevan.Edge.Server.DBus;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.Modules.Network.Wireless.Linux;

[SupportedOSPlatform("linux")]
internal sealed class LinuxWirelessNetworkMonitor : IWirelessNetworkManager.IWirelessNetworkMonitor
{
    private LinuxWirelessNetworkManager _manager;
    public LinuxWirelessNetworkMonitor(LinuxWirelessNetworkManager manager)
    {
        _manager = manager;
    }

    public async IAsyncEnumerator<WirelessNetworks> GetAsyncEnumerator(CancellationToken cancellationToken = default)
    {
        // The connection stays open for the whole enumeration and is disposed when iteration
        // stops.
        using var connection = new Connection(Address.System);
        await connection.ConnectAsync();
        var nms = connection.CreateNetworkManagerService();
        var nm = nms.CreateNetworkManager();

        var devices = await nm.GetDevicesAsync(d => d.DeviceType == 2, cancellationToken)
            .Select(nms.CreateWireless)
            .ToListAsync(cancellationToken);

        // With no matching device the sequence ends empty instead of looping over nothing.
        if (devices.Count == 0)
            yield break;

        while (!cancellationToken.IsCancellationRequested)
        {
            var networks = new WirelessNetworks();
            // One concurrent scan per device; results are merged in device order.
            var networksInDevices = await Task.WhenAll(devices.Select(d =>
                _manager.ScanAvailableAccessPointsAsync(d, cancellationToken)));
            foreach (var network in networksInDevices)
            {
                foreach (var ap in network)
                    networks.Add(ap);
            }

            yield return networks;
        }
    }

    public void Dispose()
    {
    }
}
