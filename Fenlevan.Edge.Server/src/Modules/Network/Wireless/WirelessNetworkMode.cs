/*
 * Names wireless network modes, with zero reserved for unknown.
 */
namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

public enum WirelessNetworkMode
{
    UNKNOWN = 0,

    AD_HOC = 1,

    INFRASTRUCTURE = 2
}
