namespace Fenlevan.Edge.Server.Helpers;

using System;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.IO;
using System.Runtime.Versioning;
using Fenlevan.Edge.Server.Extensions;

internal static class SystemUptimeHelper
{
    /// <summary>
    /// Despite the name, returns the UTC boot time, not a duration; null on other platforms or on
    /// failure.
    /// </summary>
    public static DateTime? GetSystemUptime()
    {
        if (OperatingSystem.IsWindows())
        {
            return GetWindowsSystemUptime();
        }
        else if (OperatingSystem.IsLinux())
        {
            return GetLinuxSystemUptime();
        }

        return null;
    }

    [SupportedOSPlatform("windows")]
    private static DateTime? GetWindowsSystemUptime()
    {
        try
        {
            // Query the System log for the most recent event with ID 1.
            var query = new EventLogQuery("System", PathType.LogName, "*[System/EventID=1]")
            {
                ReverseDirection = true,
                TolerateQueryErrors = true,
            };

            using (var reader = new EventLogReader(query))
            {
                var entry = reader.ReadEvent();
                // Returns null when no matching event exists.
                if (entry?.TimeCreated is { } time)
                {
                    // Convert local time to UTC.
                    return time.ToUniversalTime();
                }
            }
        }
        catch (Exception)
        {
        }

        return null;
    }

    private static DateTime? GetLinuxSystemUptime()
    {
        try
        {
            // On Linux, /proc/uptime contains the uptime in seconds as the first value.
            string uptimeText = File.ReadAllText("/proc/uptime");
            string[] parts = uptimeText.Split(' ');
            // The first field is seconds since boot, parsed with the invariant culture because it
            // uses "." as the decimal mark. For example, "3600.50" subtracts 1 h 0.5 s from the
            // current UTC time.
            if (parts.Length > 0 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double uptimeSeconds))
            {
                // Compute the boot time by subtracting the uptime from the current UTC time.
                return TimeProvider.System.GetUtcDateTime() - TimeSpan.FromSeconds(uptimeSeconds);
            }
        }
        catch (FileNotFoundException)
        {
        }
        catch (Exception)
        {
        }

        return null;
    }
}
