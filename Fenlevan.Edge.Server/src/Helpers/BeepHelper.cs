namespace Fenlevan.Edge.Server.Helpers;

public enum AlertLevel
{
    Slow,
    Fast,
    Danger,
}

/// <summary>
/// Drives the buzzer, here the terminal bell: a beep a second for Slow, three a second for Fast and
/// a continuous tone (ten a second) for Danger, until Stop.
/// </summary>
internal static class BeepHelper
{
    private static readonly object Lock = new();
    private static AlertLevel? _level;
    private static Task? _loop;

    public static void Update(AlertLevel level)
    {
        lock (Lock)
        {
            _level = level;
            _loop ??= Task.Run(BeepAsync);
        }
    }

    public static void Stop()
    {
        lock (Lock)
        {
            _level = null;
        }
    }

    private static async Task BeepAsync()
    {
        while (true)
        {
            AlertLevel? level;
            lock (Lock)
            {
                level = _level;
                if (level is null)
                {
                    _loop = null;
                    return;
                }
            }

            Console.Write('\a');
            await Task.Delay(level switch { AlertLevel.Slow => 1000, AlertLevel.Fast => 330, _ => 100 });
        }
    }
}
