namespace Fenlevan.Edge.Server.Modules.RFID;

/// <summary>
/// Serial port of the RFID reader; without a port no reader is available.
/// </summary>
public class RfidOptions
{
    public const string SECTION_NAME = "Rfid";

    public string? Port { get; set; }

    public int BaudRate { get; set; } = 115200;
}
