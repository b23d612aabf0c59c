using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus;

/// <summary>
/// Property sets of the NetworkManager proxies; values not sent stay null or false.
/// </summary>
internal record DHCP6ConfigProperties
{
    public Dictionary<string, VariantValue>? Options { get; set; }
}

internal record GenericProperties
{
    public string? HwAddress { get; set; }
    public string? TypeDescription { get; set; }
}

internal record BridgeProperties
{
    public string? HwAddress { get; set; }
    public bool Carrier { get; set; }
    public ObjectPath[]? Slaves { get; set; }
}
