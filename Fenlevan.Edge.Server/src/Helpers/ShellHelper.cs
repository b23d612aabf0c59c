/*
 * Restarts a systemd service through bash and sudo, then reuses the same process object to run a
 * status check. It reports success only if that check prints "active".
 */
namespace Fenlevan.Edge.Server.Helpers;

using System;
using System.Diagnostics;

/// <summary>
/// Contains helpful methods, for executing
/// shell commands on the device
/// manger.
/// </summary>
internal class ShellHelper
{
    public static bool RestartService(string serviceName)
    {
        if (!OperatingSystem.IsLinux()) return false;
        // The name is passed as bash's first positional argument and expanded as "$1", so it is
        // never spliced into the command text; "bash" fills $0.
        string command = "sudo systemctl restart \"$1\"";
        var process = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = "/bin/bash",
                ArgumentList = { "-c", command, "bash", serviceName ?? string.Empty },
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            }
        };

        process.Start();
        process.WaitForExit();

        if (process.ExitCode != 0)
        {
            return false;
        }

        // Verify the service is running
        command = "systemctl is-active \"$1\"";
        // Only the command text at index 1 changes, so the service name stays in place at index 3.
        process.StartInfo.ArgumentList[1] = command;
        process.Start();
        string status = process.StandardOutput.ReadToEnd().Trim();
        process.WaitForExit();

        return status == "active";
    }
}
