using System.IO.Ports;
using System.Text;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Fenlevan.Edge.Server.Modules.RFID.Yanzeo;

/// <summary>
/// Reads tags from a UHF reader on the configured serial port in its A0 frame protocol
/// (A0 Len Addr Cmd Data… Check, Check being the two's complement of the byte sum).
/// </summary>
public partial class YanzeoRfidReader : IRfidReader
{
    private readonly RfidOptions _options;
    private readonly ILogger<YanzeoRfidReader> _logger;
    private readonly List<byte> _buffer = new();
    private SerialPort? _port;
    private CancellationTokenSource? _cts;
    private Task? _loop;

    public YanzeoRfidReader(IOptions<RfidOptions> options, ILogger<YanzeoRfidReader> logger)
    {
        _options = options.Value;
        _logger = logger;
    }

    public bool IsAvailable => _port?.IsOpen == true || Probe();
    public event EventHandler<TagInformation>? OnTagRead;

    public async Task StartAsync(CancellationToken cancellationToken = default)
    {
        _cts = new CancellationTokenSource();
        var token = _cts.Token;
        _loop = Task.Run(() => Inventory(token));
    }

    public async Task StopAsync(CancellationToken cancellationToken = default)
    {
        _cts?.Cancel();
        if (_loop != null) await _loop;
        _port?.Close();
    }

    // The port answers the firmware version request (0x72) or is closed again.
    private bool Probe()
    {
        if (string.IsNullOrEmpty(_options.Port)) return false;
        try
        {
            _port = new SerialPort(_options.Port, _options.BaudRate) { ReadTimeout = 500 };
            _port.Open();
            Send(0x72);
            if (ReadFrame(0x72) is { Length: 2 } version)
            {
                LogReaderFound(_options.Port, version[0], version[1]);
                return true;
            }
            LogReaderSilent(_options.Port);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            LogPortFailed(e, _options.Port);
        }
        _port?.Close();
        return false;
    }

    // Real-time inventory (0x89) rounds: one frame per tag, FreqAnt PC(2) EPC(2n) RSSI; a round ends
    // with the 7-byte summary, a 1-byte error code or silence.
    private void Inventory(CancellationToken token)
    {
        try
        {
            while (!token.IsCancellationRequested)
            {
                Send(0x89, 0x01);
                while (!token.IsCancellationRequested && ReadFrame(0x89) is { } data && data.Length % 2 == 0)
                {
                    var epc = data[3..^1];
                    OnTagRead?.Invoke(this, new TagInformation
                    {
                        TagIdentifer = Encoding.ASCII.GetBytes(Convert.ToHexString(epc)),
                        PC = data[1..3],
                        EPC = epc,
                        Rssi = (sbyte)(data[^1] - 129), // dBm
                    });
                }
            }
        }
        catch (Exception e)
        {
            LogReaderFailed(e, _options.Port);
        }
    }

    private void Send(byte cmd, params byte[] data)
    {
        var frame = new byte[data.Length + 5];
        frame[0] = 0xA0;
        frame[1] = (byte)(data.Length + 3);
        frame[2] = 0xFF;
        frame[3] = cmd;
        data.CopyTo(frame, 4);
        frame[^1] = Check(frame.AsSpan(0, frame.Length - 1));
        _port!.Write(frame, 0, frame.Length);
    }

    // Data of the next intact frame for cmd, or null when the reader stays silent. Stray bytes are
    // dropped and a frame failing its check is skipped from its head byte on, to resynchronise.
    private byte[]? ReadFrame(byte cmd)
    {
        var chunk = new byte[256];
        while (true)
        {
            while (_buffer.Count > 0 && _buffer[0] != 0xA0) _buffer.RemoveAt(0);
            if (_buffer.Count >= 2 && _buffer.Count >= _buffer[1] + 2)
            {
                var frame = _buffer.GetRange(0, _buffer[1] + 2).ToArray();
                if (frame.Length < 5 || Check(frame.AsSpan(0, frame.Length - 1)) != frame[^1])
                {
                    LogBadFrame(Convert.ToHexString(frame));
                    _buffer.RemoveAt(0);
                    continue;
                }
                _buffer.RemoveRange(0, frame.Length);
                if (frame[3] == cmd) return frame[4..^1];
                continue;
            }
            try
            {
                var n = _port!.Read(chunk, 0, chunk.Length);
                _buffer.AddRange(chunk.AsSpan(0, n));
            }
            catch (TimeoutException)
            {
                return null;
            }
        }
    }

    private static byte Check(ReadOnlySpan<byte> bytes)
    {
        var sum = 0;
        foreach (var b in bytes) sum += b;
        return (byte)-sum;
    }

    [LoggerMessage(LogLevel.Information, "RFID reader found on {Port}, firmware {Major}.{Minor}")]
    private partial void LogReaderFound(string port, byte major, byte minor);

    [LoggerMessage(LogLevel.Warning, "RFID reader on {Port} did not answer")]
    private partial void LogReaderSilent(string port);

    [LoggerMessage(LogLevel.Warning, "RFID port {Port} could not be opened")]
    private partial void LogPortFailed(Exception e, string port);

    [LoggerMessage(LogLevel.Error, "RFID reader on {Port} failed")]
    private partial void LogReaderFailed(Exception e, string? port);

    [LoggerMessage(LogLevel.Debug, "RFID frame {Frame} failed its check, skipped")]
    private partial void LogBadFrame(string frame);
}
