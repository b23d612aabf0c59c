/*
 * Plain data for one scanned wireless access point: its identity, radio figures, security type,
 * when it was last seen, and whether it has a saved profile or is connected.
 */
namespace Fenlevan.Edge.Server.Modules.Network.Wireless;


public class WirelessAccessPoint
{
    public string SSID { get; set; } = null!;
    public WirelessNetworkMode Mode { get; set; }
    public string BSSID { get; set; } = null!;
    public byte Strength { get; set; }
    public int Frequency { get; set; }
    public int MaxBitrate { get; set; }
    public WirelessNetworkSecurityType SecurityType { get; set; } = WirelessNetworkSecurityType.NONE;
    public DateTime? LastSeen { get; set; }
    public bool HasProfile { get; set; }
    public bool IsConnected { get; set; }
}
