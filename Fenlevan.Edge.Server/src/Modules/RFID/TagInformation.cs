namespace Fenlevan.Edge.Server.Modules.RFID;

/// <summary>
/// Describes an RFID tag.
/// </summary>
public class TagInformation
{
    public byte[] TagIdentifer { get; init; }

    public byte[] PC { get; init; }

    public byte[] EPC { get; set; }

    /// <summary>
    /// Null when no signal strength was reported.
    /// </summary>
    public sbyte? Rssi { get; set; }
}
