/*
 * Mutable record pairing a hardware address with D-Bus object paths.
 */
using Tmds.DBus.Protocol;
namespace Fenlevan.Edge.Server.DBus
{
    internal record WifiP2PProperties
    {
        public string HwAddress { get; set; }

        public ObjectPath[] Peers { get; set; }
    }
}
