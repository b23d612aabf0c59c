/*
 * Groups scanned access points that share one SSID, mode and security type into a single network,
 * and derives its name, signal strength, security, profile and connection status from them. The
 * constructor copies these three values from its first access point. Add accepts a further point
 * only when all three match. Each accepted point triggers a new choice of the strongest point,
 * whose Strength becomes SignalStrength.
 */
using System.Diagnostics.CodeAnalysis;
using HotChocolate;

namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

public class WirelessNetwork
{
    private List<WirelessAccessPoint> _accessPoints = [];

    /// <summary>
    /// A network built from a point with a null or empty SSID is reported as "Unknown".
    /// </summary>
    public string Name => !string.IsNullOrEmpty(SSID) ? SSID : "Unknown";

    public string? SSID { get; set; }

    public IEnumerable<WirelessAccessPoint> AccessPoints => _accessPoints;

    public WirelessNetworkMode Mode { get; set; }

    public WirelessNetworkSecurityType SecurityType { get; set; } = WirelessNetworkSecurityType.NONE;

    public byte SignalStrength => this.BestAccessPoint.Strength;

    /// <summary>
    /// Open networks and both WEP variants count as not secure; every other security type counts as
    /// secure.
    /// </summary>
    public bool Secure => this.SecurityType is not WirelessNetworkSecurityType.NONE and not WirelessNetworkSecurityType.STATIC_WEP and not WirelessNetworkSecurityType.DYNAMIC_WEP;

    private WirelessAccessPoint BestAccessPoint { get; set; }

    public bool HasProfile => _accessPoints.Any(ap => ap.HasProfile);

    public bool IsConnected => _accessPoints.Any(ap => ap.IsConnected);

    public WirelessNetwork(WirelessAccessPoint accessPoint)
    {
        this.SSID = accessPoint.SSID;
        this.Mode = accessPoint.Mode;
        this.SecurityType = accessPoint.SecurityType;

        AddInternal(accessPoint);
    }

    private bool CanAdd(WirelessAccessPoint accessPoint)
    {
        // Blank SSIDs are refused even when the network itself has one.
        if (string.IsNullOrWhiteSpace(accessPoint.SSID))
            return false;

        if (_accessPoints.Count == 0)
            return true;

        return (this.SSID == accessPoint.SSID) &&
               (this.Mode == accessPoint.Mode) &&
               (this.SecurityType == accessPoint.SecurityType);
    }

    [GraphQLIgnore]
    public bool Add(WirelessAccessPoint accessPoint)
    {
        if (!CanAdd(accessPoint))
        {
            return false;
        }

        AddInternal(accessPoint);

        return true;
    }

    /// <summary>
    /// Tells the compiler that BestAccessPoint is set after this call, which lets the constructor
    /// leave the non-nullable property initialised.
    /// </summary>
    [MemberNotNull(nameof(BestAccessPoint))]
    private void AddInternal(WirelessAccessPoint accessPoint)
    {
        _accessPoints.Add(accessPoint);

        UpdateBestAccessPoint();
    }

    [MemberNotNull(nameof(BestAccessPoint))]
    private void UpdateBestAccessPoint()
    {
        // Ties keep the earlier point because OrderByDescending is stable: strengths 40, 70, 70
        // select the first 70.
        BestAccessPoint = _accessPoints.OrderByDescending(p => p.Strength).First();
    }
}
