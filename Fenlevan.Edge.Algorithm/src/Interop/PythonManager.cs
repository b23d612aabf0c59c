using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Helpers;
using Python.Runtime;

namespace Fenlevan.Edge.Algorithm.Interop;

/// <summary>
/// Owns the process-wide embedded runtime; Initialize and Dispose are serialized by one lock and
/// each takes effect at most once.
/// </summary>
public sealed class PythonManager : IDisposable
{
    private readonly ILogger<PythonManager> _logger;
    private readonly Lock _lock = new ();

    private bool _initialized;
    private bool _disposed;
    static int InitThreadId;
    static nint MainPythonThreadState;

    public PythonManager(ILogger<PythonManager> logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Called once at startup to initialize Python runtime
    /// </summary>
    public void Initialize()
    {
        using var _ = _lock.EnterScope();
        ThrowIfDisposed();

        if (_initialized)
            return;

        var dll = PythonLocator.FindPythonLibraryName("3.11");

        _logger.LogWarning("Python DLL: {dll}", dll);

        if (dll == null) throw new InvalidOperationException("Python 3.11 cannot be found");

        Runtime.PythonDLL = dll;

        if (OperatingSystem.IsWindows())
        {
            // On Windows, Python has to be told where its home directory is.
            var pythonPath = PythonLocator.FindPythonDirectory();

            _logger.LogInformation("Found Python: {home}", pythonPath);

            Environment.SetEnvironmentVariable(
                "PYTHONHOME",
                pythonPath,
                EnvironmentVariableTarget.Process);

            PythonEngine.PythonHome = pythonPath;
        }

        // Signal handlers are left to .NET so the hosting service keeps control of Ctrl+C and
        // shutdown signals.
        PythonEngine.Initialize(initSigs: false);

        // The search path can only be changed while holding the GIL, and it must be in place
        // before any module import.
        using (Py.GIL())
        {
            dynamic sys = Py.Import("sys");
            sys.path.append(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "python"));
        }

        // Saved because the thread state can only be restored on the thread that released it.
        InitThreadId = Environment.CurrentManagedThreadId;
        // Releases the GIL held by this thread since startup; without it, Py.GIL on any other
        // thread would block forever.
        MainPythonThreadState = PythonEngine.BeginAllowThreads();
        _initialized = true;
    }

    /// <summary>
    /// Use this around any Python call or bridge execution
    /// </summary>
    public Py.GILState EnsureGIL()
    {
        return Py.GIL();
    }

    private void ThrowIfDisposed()
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
    }

    /// <summary>
    /// Called once at application shutdown
    /// </summary>
    public void Dispose()
    {
        using var _ = _lock.EnterScope();

        if (_disposed)
            return;

        _disposed = true;

        if (!_initialized)
            return;


        try
        {
            if (MainPythonThreadState != IntPtr.Zero)
            {
                // On any other thread the saved state is not restored, only cleared below.
                if (Environment.CurrentManagedThreadId == InitThreadId)
                {
                    PythonEngine.EndAllowThreads(MainPythonThreadState);
                    // Holding the GIL again, this thread must shut the runtime down or the process never exits.
                    PythonEngine.Shutdown();
                }

                // Setting to 0 prevents some finalizers from double-freeing if Python.NET tries to touch it
                MainPythonThreadState = IntPtr.Zero;
            }                    
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while shutting down Python.");
        }
        finally
        {
            _initialized = false;
        }
    }
}
