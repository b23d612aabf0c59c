/*
 * Enumerates wireless security schemes from none through WPA2 enterprise, and zero marks an
 * invalid value.
 */
namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

public enum WirelessNetworkSecurityType
{
    INVALID = 0,

    NONE = 1,

    STATIC_WEP = 2,

    LEAP = 3,

    DYNAMIC_WEP = 4,

    WPA_PSK = 5,

    WPA_ENTERPRISE = 6,

    WPA2_PSK = 7,

    WPA2_ENTERPRISE = 8
}
