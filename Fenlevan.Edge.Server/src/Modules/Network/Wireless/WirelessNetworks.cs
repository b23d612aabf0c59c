/*
 * Sorts scanned access points into networks. Each point joins the first existing network that
 * accepts it, or else starts a new one. Networks are enumerated in creation order.
 */
using System.Collections;

namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

public class WirelessNetworks : IEnumerable<WirelessNetwork>
{
    private readonly List<WirelessNetwork> _networks = [];

    public int Count => _networks.Count;

    internal void Add(WirelessAccessPoint accessPoint)
    {
        foreach (var network in _networks)
        {
            // A differing SSID, mode or security type is refused, so one SSID seen as both WPA2
            // and open yields two networks.
            if (network.Add(accessPoint))
                return;
        }

        // Every existing network refuses a point with a blank SSID, so each such point becomes a
        // separate network.
        _networks.Add(new WirelessNetwork(accessPoint));
    }

    #region IEnumerable Implementation
    IEnumerator<WirelessNetwork> IEnumerable<WirelessNetwork>.GetEnumerator() => _networks.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => _networks.GetEnumerator();

    #endregion
}
