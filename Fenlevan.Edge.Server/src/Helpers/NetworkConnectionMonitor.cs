/*
 * Reports the machine's network links by running the nmcli tool on Linux and turning its column
 * output into NetworkConnectionInfo records. GetAllNetworkConnections is the hub. It reads device
 * status and the saved-connection list, merges them in ParseDeviceStatus, then fills in WiFi and
 * GSM signal strength. The active-connection lookup, the text summary and the polling loop each
 * call it anew, so nothing is cached between calls. Every nmcli call goes through
 * ExecuteNmcliCommand, which passes arguments directly rather than through a shell. Most failures
 * become an "Error" record, an error string or a console warning.
 */
namespace Fenlevan.Edge.Server.Helpers;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

public class NetworkConnectionMonitor
{
    public enum ConnectionType
    {
        WiFi,
        GSM,
        Ethernet,
        Disconnected,
        Unknown
    }

    public enum ConnectionState
    {
        Connected,
        Connecting,
        Disconnected,
        Unavailable,
        Unmanaged,
        Unknown
    }

    public class NetworkConnectionInfo
    {
        public const string TOPIC = "NetworkConnectionInfo";

        public bool IsConnected { get; set; }
        public string ConnectionName { get; set; }
        public ConnectionType Type { get; set; }
        public ConnectionState State { get; set; }
        /// <summary>
        /// Stays 0 unless UpdateSignalStrength finds a reading, and a 0 hides the signal part of
        /// the formatted summary.
        /// </summary>
        public int SignalStrength { get; set; } // 0-100 percentage
        public string DeviceInterface { get; set; }
        public DateTime Timestamp { get; set; }
        public string? ErrorMessage { get; set; }
    }

    /// <summary>
    /// Any exception thrown here, for example when nmcli cannot be started, is caught and turned
    /// into a single record named "Error" that carries the message, so callers get a list rather
    /// than an exception.
    /// </summary>
    public static List<NetworkConnectionInfo> GetAllNetworkConnections()
    {
        var connections = new List<NetworkConnectionInfo>();
        
        try
        {
            if (OperatingSystem.IsLinux())
            {
                var deviceStatusOutput = ExecuteNmcliCommand("device status");
                var connectionListOutput = ExecuteNmcliCommand("connection show");
                // If nmcli reports an error, ExecuteNmcliCommand returns an empty string, and
                // ParseDeviceStatus then yields no rows instead of failing.
                connections.AddRange(ParseDeviceStatus(deviceStatusOutput, connectionListOutput));
                
                // Get signal strength for WiFi connections
                UpdateSignalStrength(connections);
            }
            else
            {
                // Fallback for non-Linux systems
                var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (var ni in networkInterfaces)
                {
                    switch (ni.NetworkInterfaceType)
                    {
                        case NetworkInterfaceType.Unknown:
                        case NetworkInterfaceType.Ethernet:
                        case NetworkInterfaceType.TokenRing:
                        case NetworkInterfaceType.Fddi:
                        case NetworkInterfaceType.BasicIsdn:
                        case NetworkInterfaceType.PrimaryIsdn:
                        case NetworkInterfaceType.Ppp:
                        case NetworkInterfaceType.Loopback:
                        case NetworkInterfaceType.Ethernet3Megabit:
                        case NetworkInterfaceType.Slip:
                        case NetworkInterfaceType.Atm:
                        case NetworkInterfaceType.GenericModem:
                        case NetworkInterfaceType.FastEthernetT:
                        case NetworkInterfaceType.Isdn:
                        case NetworkInterfaceType.FastEthernetFx:
                        case NetworkInterfaceType.Wireless80211:
                        case NetworkInterfaceType.AsymmetricDsl:
                        case NetworkInterfaceType.RateAdaptDsl:
                        case NetworkInterfaceType.SymmetricDsl:
                        case NetworkInterfaceType.VeryHighSpeedDsl:
                        case NetworkInterfaceType.IPOverAtm:
                        case NetworkInterfaceType.GigabitEthernet:
                        case NetworkInterfaceType.Tunnel:
                        case NetworkInterfaceType.MultiRateSymmetricDsl:
                        case NetworkInterfaceType.HighPerformanceSerialBus:
                        case NetworkInterfaceType.Wman:
                        case NetworkInterfaceType.Wwanpp:
                        default:
                            break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Handle errors gracefully
            connections.Add(new NetworkConnectionInfo
            {
                IsConnected = false,
                ConnectionName = "Error",
                Type = ConnectionType.Unknown,
                State = ConnectionState.Unknown,
                SignalStrength = 0,
                DeviceInterface = "N/A",
                Timestamp = DateTime.Now,
                ErrorMessage = ex.Message
            });
        }
        
        return connections;
    }

    /// <summary>
    /// Picks the first record marked connected, in the order nmcli listed the devices. When none is
    /// connected, including when only the "Error" record came back, it returns a fresh "Not
    /// Connected" record instead of null.
    /// </summary>
    public static NetworkConnectionInfo GetActiveConnection()
    {
        var allConnections = GetAllNetworkConnections();
        var activeConnection = allConnections.FirstOrDefault(c => c.IsConnected);
        
        return activeConnection ?? new NetworkConnectionInfo
        {
            IsConnected = false,
            ConnectionName = "Not Connected",
            Type = ConnectionType.Disconnected,
            State = ConnectionState.Disconnected,
            SignalStrength = 0,
            DeviceInterface = "N/A",
            Timestamp = DateTime.Now
        };
    }

    // Linux-specific methods using nmcli

    private static string ExecuteNmcliCommand(string arguments, params string[] values)
    {
        // Both streams are redirected so the output can be read back here, and redirection
        // requires UseShellExecute to be false.
        var startInfo = new ProcessStartInfo
        {
            FileName = "nmcli",
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };

        // The fixed arguments are split on spaces into separate tokens, so they cannot hold quoted
        // multi-word values. Caller-supplied values are appended as whole arguments, which keeps
        // names with spaces intact, and null values are dropped.
        foreach (var argument in arguments.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            startInfo.ArgumentList.Add(argument);
        }

        foreach (var value in values)
        {
            if (value != null)
            {
                startInfo.ArgumentList.Add(value);
            }
        }

        using var process = new Process();
        process.StartInfo = startInfo;
        process.Start();

        var output = process.StandardOutput.ReadToEnd();
        var error = process.StandardError.ReadToEnd();

        process.WaitForExit(3000);

        // Output is discarded only when nmcli exits non-zero and also wrote to standard error; a
        // non-zero exit with an empty error stream still returns whatever was printed.
        if (process.ExitCode != 0 && !string.IsNullOrEmpty(error))
        {
            Console.WriteLine($"Warning: nmcli command '{string.Join(" ", startInfo.ArgumentList)}' failed: {error}");
            return "";
        }

        return output;
    }

    /// <summary>
    /// Builds one record per data row of the device status output, reading its columns as device,
    /// type, state and connection. Rows and columns are split on whitespace, and the first line of
    /// each output is skipped as a header. Example: the row "wlan0 wifi connected HomeNet" becomes
    /// device wlan0, type WiFi, state Connected, name HomeNet, with IsConnected true.
    /// </summary>
    private static List<NetworkConnectionInfo> ParseDeviceStatus(string deviceStatus, string connectionList)
    {
        var connections = new List<NetworkConnectionInfo>();
        
        // Map the fourth column of each connection to its name for quick lookup
        var deviceToConnectionName = new Dictionary<string, string>();
        var connectionLines = connectionList.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        foreach (var connectionLine in connectionLines.Skip(1))
        {
            var connParts = connectionLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (connParts.Length >= 4)
            {
                var connName = connParts[0];
                var connectionDevice = connParts[3];
                // A later line with the same fourth column overwrites an earlier one, so the last
                // listed connection wins for that device.
                deviceToConnectionName[connectionDevice] = connName;
            }
        }
        
        // Parse device status
        var lines = deviceStatus.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        foreach (var line in lines.Skip(1)) // Skip header
        {
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Rows with fewer than four tokens are skipped, so a device is recorded only when its
            // row has a fourth column.
            if (parts.Length >= 4)
            {
                var device = parts[0];
                var type = ParseConnectionType(parts[1]);
                var state = ParseConnectionState(parts[2]);
                var connection = parts.Length > 3 ? parts[3] : "--";

                // If no connection is listed, look the device up in our mapping
                if (connection == "--" && deviceToConnectionName.TryGetValue(device, out var connectionName))
                {
                    connection = connectionName;
                }

                connections.Add(new NetworkConnectionInfo
                {
                    IsConnected = state == ConnectionState.Connected,
                    ConnectionName = connection,
                    Type = type,
                    State = state,
                    SignalStrength = 0, // Will be updated for WiFi connections
                    DeviceInterface = device,
                    Timestamp = DateTime.Now
                });
            }
        }
        
        return connections;
    }

    /// <summary>
    /// Matching ignores case. Any unlisted type falls to Unknown, as do tunnels and loopback, while
    /// bridges are reported as Ethernet.
    /// </summary>
    private static ConnectionType ParseConnectionType(string typeString)
    {
        return typeString.ToLower() switch
        {
            "wifi" => ConnectionType.WiFi,
            "gsm" => ConnectionType.GSM,
            "ethernet" => ConnectionType.Ethernet,
            "tun" => ConnectionType.Unknown, // VPN connections
            "wifi-p2p" => ConnectionType.WiFi,
            "bridge" => ConnectionType.Ethernet, // Network bridges typically use Ethernet
            "can" => ConnectionType.Unknown,
            "loopback" => ConnectionType.Unknown,
            _ => ConnectionType.Unknown
        };
    }

    /// <summary>
    /// The checks are case-sensitive and their order matters. Example: "connecting" fails the
    /// StartsWith test and matches the second check. "disconnected" contains "connected" but does
    /// not start with it, so it passes neither of the first two checks and gives Disconnected.
    /// </summary>
    private static ConnectionState ParseConnectionState(string stateString)
    {
        if (stateString.StartsWith("connected")) return ConnectionState.Connected;
        if (stateString.Contains("connecting")) return ConnectionState.Connecting;
        if (stateString.Contains("disconnected")) return ConnectionState.Disconnected;
        if (stateString.Contains("unavailable")) return ConnectionState.Unavailable;
        if (stateString.Contains("unmanaged")) return ConnectionState.Unmanaged;
        return ConnectionState.Unknown;
    }

    /// <summary>
    /// Fills in signal strength on the records already built. For WiFi it reads the network list
    /// and uses only rows whose first column holds "*", matching that row's SSID against a WiFi
    /// record's ConnectionName. For GSM it queries each modem device in terse mode, where each line
    /// is a field name and a value joined by a colon.
    /// </summary>
    private static void UpdateSignalStrength(List<NetworkConnectionInfo> connections)
    {
        try
        {
            // Update WiFi signal strength
            var wifiOutput = ExecuteNmcliCommand("-f IN-USE,SSID,SIGNAL dev wifi");
            var wifiLines = wifiOutput.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            
            foreach (var line in wifiLines.Skip(1)) // Skip header
            {
                var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 3 && parts[0].Contains('*')) // Active WiFi connection
                {
                    var ssid = parts[1];
                    // If this number cannot be parsed, the exception ends the whole WiFi pass and
                    // is caught below; the GSM pass still runs.
                    var signal = int.Parse(parts[2]);
                    
                    var connection = connections.FirstOrDefault(c => 
                        c.Type == ConnectionType.WiFi && c.ConnectionName == ssid);
                    if (connection != null)
                    {
                        connection.SignalStrength = signal;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Signal strength is optional, don't fail the whole operation
            Console.WriteLine($"Warning: Could not get WiFi signal strength: {ex.Message}");
        }
        
        // Update GSM signal strength if available
        foreach (var connection in connections.Where(c => c.Type == ConnectionType.GSM))
        {
            // Each GSM device has its own try, so one failing modem does not stop the readings for
            // the others.
            try
            {
                var gsmStatus = ExecuteNmcliCommand("-t -f GENERAL.STATE,GENERAL.STRENGTH device show", connection.DeviceInterface);
                if (!string.IsNullOrEmpty(gsmStatus))
                {
                    var lines = gsmStatus.Split('\n', StringSplitOptions.RemoveEmptyEntries);
                    foreach (var line in lines)
                    {
                        if (line.Contains("GENERAL.STRENGTH:"))
                        {
                            var strengthPart = line.Split(':', StringSplitOptions.None);
                            // Example: "GENERAL.STRENGTH:57" splits into "GENERAL.STRENGTH" and
                            // "57" and sets 57. The first value that parses ends the search for
                            // that device.
                            if (strengthPart.Length >= 2 && int.TryParse(strengthPart[1].Trim(), out var strength))
                            {
                                connection.SignalStrength = strength;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Warning: Could not get GSM signal strength for {connection.DeviceInterface}: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Calls GetAllNetworkConnections, passes the new list to the callback, then waits intervalMs,
    /// repeating until the token is cancelled. Cancellation during the wait makes Task.Delay throw
    /// TaskCanceledException, so the returned task usually ends as cancelled rather than
    /// completing. An exception from the callback also ends the loop.
    /// </summary>
    public static async Task MonitorNetworkConnectionsAsync(int intervalMs = 5000, 
        Action<List<NetworkConnectionInfo>>? callback = null, 
        CancellationToken cancellationToken = default)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            var connections = GetAllNetworkConnections();
            callback?.Invoke(connections);
            await Task.Delay(intervalMs, cancellationToken);
        }
    }

    /// <summary>
    /// Builds one line per record, for example "- HomeNet (WiFi) - Connected - Signal: 72% -
    /// Device: wlan0", leaving out the signal part when the strength is 0.
    /// </summary>
    public static string GetFormattedConnectionInfo()
    {
        var connections = GetAllNetworkConnections();
        var result = "Network Connections:\n";
        
        foreach (var conn in connections)
        {
            result += $"- {conn.ConnectionName} ({conn.Type}) - {conn.State}";
            if (conn.SignalStrength > 0)
            {
                result += $" - Signal: {conn.SignalStrength}%";
            }
            result += $" - Device: {conn.DeviceInterface}\n";
        }
        
        return result;
    }

    /// <summary>
    /// Returns the raw nmcli text for one device. A null name is dropped by ExecuteNmcliCommand,
    /// leaving "device show" with no device argument, and exceptions come back as an error string
    /// instead of propagating.
    /// </summary>
    public static string GetDeviceDetails(string deviceInterface)
    {
        try
        {
            return ExecuteNmcliCommand("device show", deviceInterface);
        }
        catch (Exception ex)
        {
            return $"Error getting device details: {ex.Message}";
        }
    }

    public static string GetConnectionDetails(string connectionName)
    {
        try
        {
            // A null name is replaced by an empty string, which, unlike null, is still passed to
            // nmcli as an argument.
            return ExecuteNmcliCommand("connection show", connectionName ?? string.Empty);
        }
        catch (Exception ex)
        {
            return $"Error getting connection details: {ex.Message}";
        }
    }
}
