namespace Fenlevan.Edge.Server.Modules.RFID.Yanzeo;

/// <summary>
/// Reports itself unavailable and its start and stop do nothing, so it never raises OnTagRead.
/// </summary>
public class YanzeoRfidReader : IRfidReader
{
    public bool IsAvailable => false;
    public event EventHandler<TagInformation>? OnTagRead;

    public async Task StartAsync(CancellationToken cancellationToken = default)
    {
    }

    public async Task StopAsync(CancellationToken cancellationToken = default)
    {
    }
}
