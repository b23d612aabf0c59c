/*
 * Hosted service that collects tags from the reader that RfidReaderFactory creates and keeps
 * recent sightings in memory. Starting subscribes HandleTagRead to the reader's OnTagRead and
 * starts it, or logs and stops there when the factory returns null. Reads are stored per tag
 * identifier with up to 30 times each. GetTags returns the tags seen within a window, and stopping
 * detaches the handler before stopping the reader.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Hosting;
using Fenlevan.Edge.Server.Modules.RFID.Yanzeo;
using Fenlevan.Edge.Server.Extensions;
using System.Collections.Concurrent;
using System.Text;

namespace Fenlevan.Edge.Server.Modules.RFID;

public partial class RFIDTagManager : IHostedService
{
    private ILogger<RFIDTagManager> _logger;
    private RfidReaderFactory _readerFactory;
    /// <summary>
    /// Keyed by the ASCII text of each tag identifier; entries are never removed, only filtered by
    /// age in GetTags.
    /// </summary>
    private readonly ConcurrentDictionary<string, TagData> _tags;

    private IRfidReader? _reader;

    public RFIDTagManager(ILogger<RFIDTagManager> logger, RfidReaderFactory readerFactory)
    {
        _logger = logger;
        _readerFactory = readerFactory;
        _tags = new ConcurrentDictionary<string, TagData>();
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        _logger.LogServiceStarting();

        try
        {
            _reader = _readerFactory.Create();
            if (_reader == null)
            {
                LogNoRfidReaderDetectedNoFurtherWorkToBeDone();
                return;
            }

            _reader.OnTagRead += HandleTagRead;
            await _reader.StartAsync();
        }
        finally
        {
            // Runs even when no reader exists or setup throws, so this message does not mean a
            // reader is active.
            _logger.LogServiceStarted();
        }
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        _logger.LogServiceStopping();

        if (_reader != null)
        {
            _reader.OnTagRead -= HandleTagRead;
            await _reader.StopAsync(cancellationToken);
        }

        _logger.LogServiceStopped();
    }

    public record Tag(byte[] EPC, DateTime LastSeen);

    [LoggerMessage(LogLevel.Information, "No RFID Reader detected, no further work to be done")]
    private partial void LogNoRfidReaderDetectedNoFurtherWorkToBeDone();

    private sealed class TagData
    {
        public TagInformation Information { get; }
        public DateTime LastSeen
        {
            get { return _timestamps[^1]; }
        }

        /// <summary>
        /// Capacity 30 is the cap: once Count reaches it, UpdateLastSeen drops the oldest time, so
        /// the list never holds more than 30. The constructor's first entry keeps LastSeen from
        /// reading an empty list.
        /// </summary>
        private readonly List<DateTime> _timestamps = new(30);

        public TagData(TagInformation information)
        {
            Information = information;
            UpdateLastSeen();
        }

        public void UpdateLastSeen()
        {
            if (_timestamps.Count == _timestamps.Capacity)
            {
                _timestamps.RemoveAt(0);
            }

            _timestamps.Add(TimeProvider.System.GetUtcDateTime());
        }
    }

    private void HandleTagRead(object? sender, TagInformation e)
    {
        var key = Encoding.ASCII.GetString(e.TagIdentifer);
        // The first read's TagInformation is kept; later reads with the same key only append a
        // time.
        _tags.AddOrUpdate(key, _ => new TagData(e), (_, existing) =>
        {
            existing.UpdateLastSeen();
            return existing;
        });
    }

    public IReadOnlyList<Tag> GetTags(TimeSpan lastSeenThreshold)
    {
        var now = TimeProvider.System.GetUtcDateTime();
        var tags = new List<Tag>();
        foreach (var kvp in _tags)
        {
            // With a 5 s window, a tag last seen at 10:00:00 is skipped at 10:00:06 but kept at
            // exactly 10:00:05.
            if (kvp.Value.LastSeen + lastSeenThreshold < now)
            {
                continue;
            }
            var tag = kvp.Value.Information;
            tags.Add(new Tag(tag.EPC, kvp.Value.LastSeen));
        }
        return tags;
    }
}
