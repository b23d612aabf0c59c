/*
 * Resolves a "fenlevan" data folder once, when the class is first used, then returns that folder
 * or subfolders under it, creating any that are missing. On an operating system other than Windows
 * or Linux the root cannot be resolved, so first use of the class fails.
 */
namespace Fenlevan.Edge.Server.Helpers;

using System;
using System.IO;

internal static class FileSystemHelper
{
    private static readonly string AppDataPath = InitializeAppDataPath();

    private static string InitializeAppDataPath()
    {
        string sharedDataPath;
        if (OperatingSystem.IsWindows())
        {
            sharedDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }
        else if (OperatingSystem.IsLinux())
        {
            sharedDataPath = "/etc";
        }
        else
        {
            throw new NotSupportedException("Operating System is not supported");
        }

        return Path.Combine(sharedDataPath, "fenlevan");
    }

    /// <summary>
    /// Example: on Linux, ("logs", "net") gives /etc/fenlevan/logs/net, and calling with no
    /// arguments returns only the root.
    /// </summary>
    public static DirectoryInfo GetAppDataDirectory(params string[] paths)
    {
        string directoryPath = FileSystemHelper.AppDataPath;
        if (!Directory.Exists(directoryPath!))
        {
            Directory.CreateDirectory(directoryPath);
        }

        if (paths != null && paths.Length > 0)
        {
            string[] combinedPaths = new string[1 + paths.Length];
            combinedPaths[0] = directoryPath;
            paths.CopyTo(combinedPaths, 1);

            string combinedDirectoryPath = Path.Combine(combinedPaths);
            return Directory.CreateDirectory(combinedDirectoryPath);
        }

        return new DirectoryInfo(directoryPath);
    }
}
