/*
 * A plain data record for one scanned wireless network, with its identifiers, strength, frequency,
 * security flag, bitrate, last-seen time and profile presence.
 */
namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

public class WirelessNetworkInformation
{
    public string? SSID { get; set; }

    public string? BSSID { get; set; }

    public byte Strength { get; set; }

    public int Frequency { get; set; }

    public bool IsSecurityEnabled { get; set; }

    public int MaxBitrate { get; set; }

    public DateTime? LastSeen { get; set; }

    public bool HasProfile { get; set; }
}
