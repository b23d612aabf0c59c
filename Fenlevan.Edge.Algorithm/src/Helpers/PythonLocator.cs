/*
 * Finds a Python installation and the name or path of its shared library. FindPythonExecutable
 * tries PATH entries, a where/which call, the Windows registry and a fixed list of install paths
 * in that order, taking the first hit that exists on disk; the library search then looks beside
 * that executable and, on Linux, in standard library directories. Nothing is cached, so every call
 * repeats the search, including starting a process.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Fenlevan.Edge.Algorithm.Helpers;

public static class PythonLocator
{
    public static string? FindPythonDirectory() {
        string? path = FindPythonExecutable();
        return path is null ? null : Path.GetDirectoryName(path);
    }
    /// <summary>
    /// Find the python executable DLL name using it's embedded directory
    /// </summary>
    /// <param name="version"></param>
    /// <returns>A python environment name (E.g. python313.dll, libpython313.so)</returns>
    public static string? FindPythonLibraryName(string? version = null) {
        string? result;
        // On Windows the result is a bare file name; on Linux it is the full path chosen by
        // PickBestPythonSo.
        if (OperatingSystem.IsWindows()) {
            result = FindPythonDllName_Windows(version);
        } else {
            result = FindPythonSoName_Linux(version);
        }
        return result;
    }

    private static string? FindPythonDllName_Windows(string? version = null) {
        string? py_dir = FindPythonDirectory();

        if (py_dir is null) {
            return null;
        }

        // Only the executable's own directory is searched on Windows; no DLL there gives null.
        string[] dll_files = Directory.GetFiles(py_dir, "python*.dll", SearchOption.TopDirectoryOnly);
        if (dll_files.Length == 0) return null;

        // Try to match exact one if version string like "39"
        if (version != null) {
            var match = dll_files.FirstOrDefault(f => Path.GetFileName(f).Equals($"python{version}.dll", StringComparison.OrdinalIgnoreCase));
            if (match != null) return Path.GetFileName(match);
        }

        // Otherwise, try to match the versioned one
        var versioned = dll_files.FirstOrDefault(f => Regex.IsMatch(Path.GetFileName(f), @"python\d{2,}\.dll", RegexOptions.IgnoreCase));
        // The pattern needs at least two digits after python, so python313.dll matches here while
        // python3.dll does not and is left to the last step.
        if (versioned != null) return Path.GetFileName(versioned);

        // Finally, fallback to python3.dll
        var generic = dll_files.FirstOrDefault(f => Path.GetFileName(f).Equals("python3.dll", StringComparison.OrdinalIgnoreCase));
        if (generic != null) return Path.GetFileName(generic);

        return null;
    }

    private static string? FindPythonSoName_Linux(string? version = null) {
        // If you have the embedded interpreter dir, inspect it first (Dynamic path)
        string? pyDir = FindPythonDirectory();
        // Libraries next to the interpreter win outright; the system directories are searched only
        // when that directory has none.
        if (pyDir != null) {
            // The trailing wildcard also takes versioned names such as libpython3.11.so.1.0.
            var soFiles = Directory.GetFiles(pyDir, "libpython*.so*", SearchOption.TopDirectoryOnly).ToList();
            if (soFiles.Count > 0) {
                return PickBestPythonSo(soFiles, version);
            }
        }

        // Then try common library directories
        var candidateDirs = new[]
        {
            "/usr/lib", "/usr/lib64", "/usr/lib/aarch64-linux-gnu", "/usr/local/lib", "/usr/local/lib64", "/usr/lib/x86_64-linux-gnu"
        }
        .Where(Directory.Exists);

        var found = candidateDirs
            .SelectMany(d => Directory.GetFiles(d, "libpython*.so*", SearchOption.TopDirectoryOnly))
            .ToList();

        if (found.Count == 0)
            return null;    // not found

        return PickBestPythonSo(found, version);
    }

    /// <summary>
    /// Without an exact match it takes the highest version, with the file name breaking ties; First
    /// assumes a non-empty list, which both callers check.
    /// </summary>
    private static string PickBestPythonSo(IEnumerable<string> paths, string? version) {
        // Exact match: libpython3.11.so
        if (!string.IsNullOrEmpty(version)) {
            // A prefix test, so version 3.11 also matches libpython3.11.so.1.0.
            var exact = paths.FirstOrDefault(f => Path.GetFileName(f).StartsWith($"libpython{version}.so", StringComparison.Ordinal));
            if (exact != null) return exact;
        }

        // Highest versioned full .so: libpython3.x.so
        return paths
            .OrderByDescending(f => PythonSoVersion(f))
            .ThenByDescending(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase)
            .First();
    }

    /// <summary>
    /// Reads major.minor from the start of the file name, so libpython3.11.so gives 3.11 and beats
    /// 3.9, which a plain name sort would not; names without a version give 0.0 and sort last.
    /// </summary>
    private static Version PythonSoVersion(string path) {
        var m = Regex.Match(Path.GetFileName(path), @"^libpython(\d+)\.(\d+)", RegexOptions.IgnoreCase);
        if (m.Success && int.TryParse(m.Groups[1].Value, out int major) && int.TryParse(m.Groups[2].Value, out int minor)) {
            return new Version(major, minor);
        }
        return new Version(0, 0);
    }

    /// <summary>
    /// Locate Python executable on any system by trying multiple methods
    /// </summary>
    /// <returns>Full path to Python executable, or null if not found</returns>
    private static string? FindPythonExecutable() {
        var methods = new (string, Func<string?>)[]
        {
            ("PATH lookup", FindPythonInPath),
            ("Command lookup", FindPythonViaCommand),
            ("Windows Registry", GetPythonFromRegistry),
            ("Common locations", FindInCommonLocations)
        };

        foreach (var (name, method) in methods) {
            string? path = method();
            // Each method's result is checked again for existence, and the first usable one ends
            // the search.
            if (!string.IsNullOrEmpty(path) && File.Exists(path)) {
                return path;
            }
        }

        return null;
    }

    private static string? FindPythonInPath() {
        string? pathEnv = Environment.GetEnvironmentVariable("PATH");
        if (pathEnv == null) return null;

        var paths = pathEnv.Split(Path.PathSeparator);
        // Two names are tried per directory, python.exe then python3.exe on Windows and python3
        // then python elsewhere; the first PATH directory holding either wins.
        string pythonExe = OperatingSystem.IsWindows() ? "python.exe" : "python3";
        string pythonExe3 = OperatingSystem.IsWindows() ? "python3.exe" : "python";

        foreach (string path in paths) {
            if (path.Contains("WindowsApps")) continue; // Skip Microsoft Store aliases

            string[] candidates = [Path.Combine(path, pythonExe), Path.Combine(path, pythonExe3)];

            foreach (string candidate in candidates) {
                if (File.Exists(candidate)) {
                    return candidate;
                }
            }
        }

        return null;
    }

    private static string? FindPythonViaCommand() {
        string command = OperatingSystem.IsWindows() ? "where" : "which";
        string pythonCmd = OperatingSystem.IsWindows() ? "python" : "python3";

        // Failures such as the lookup command being absent fall to the empty catch and give null.
        try {
            var startInfo = new ProcessStartInfo {
                FileName = command,
                Arguments = pythonCmd,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(startInfo);
            if (process == null) return null;

            process.WaitForExit();
            // Only the first output line is used; where can list several matches.
            string? output = process.StandardOutput.ReadLine();

            if (!string.IsNullOrEmpty(output) && File.Exists(output)) {
                return output;
            }
        }
        catch { }

        return null;
    }

    private static string? GetPythonFromRegistry() {
        if (!OperatingSystem.IsWindows()) return null;

        try {
            const string keyPath = @"SOFTWARE\Python\PythonCore";
            // Only the machine-wide hive is read; version subkeys are visited in the order
            // GetSubKeyNames returns them, and the first whose InstallPath default value holds an
            // existing python.exe wins.
            using var key = Registry.LocalMachine.OpenSubKey(keyPath);
            if (key == null) return null;

            foreach (string version in key.GetSubKeyNames()) {
                using var versionKey = key.OpenSubKey($@"{version}\InstallPath");
                string? path = versionKey?.GetValue("") as string;

                if (!string.IsNullOrEmpty(path)) {
                    string exe = Path.Combine(path, "python.exe");
                    if (File.Exists(exe)) {
                        return exe;
                    }
                }
            }
        }
        catch { }

        return null;
    }

    /// <summary>
    /// Checks a fixed list of install paths in order and returns the first file that exists, or
    /// null.
    /// </summary>
    private static string? FindInCommonLocations() {
        string? result;
        if (OperatingSystem.IsWindows()) {
            result = new[]
            {
                @"C:\Python39\python.exe",
                @"C:\Python38\python.exe",
                Environment.ExpandEnvironmentVariables(@"%LOCALAPPDATA%\Programs\Python\Python39\python.exe"),
                Environment.ExpandEnvironmentVariables(@"%ProgramFiles%\Python39\python.exe"),
            }
            .FirstOrDefault(File.Exists);
        } else {
            result = new[]
            {
                "/usr/bin/python3",
                "/usr/local/bin/python3",
                "/usr/bin/python",
                "/usr/local/bin/python",
            }.FirstOrDefault(File.Exists);
        }

        return result;
    }
}
