namespace Fenlevan.Edge.Server.Modules.RFID;

/// <summary>
/// Acts as a factory to load a active rfid reader from.
/// </summary>
public sealed class RfidReaderFactory
{
    private readonly IEnumerable<IRfidReader> _readers;

    public RfidReaderFactory(IEnumerable<IRfidReader> readers)
    {
        _readers = readers;
    }

    /// <summary>
    /// Create a RFID reader based of the available readers.
    /// </summary>
    /// <returns>An instance of a RFID reader or null if none where found.</returns>
    public IRfidReader? Create()
    {
        // Readers are checked in the order they were injected, so that order decides which reader
        // is chosen.
        foreach (var reader in _readers)
        {
            if (reader.IsAvailable) return reader;
        }

        // Returned when the sequence is empty or no reader reports itself available.
        return null;
    }
}
