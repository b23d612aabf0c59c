using Python.Runtime;

namespace Fenlevan.Edge.Algorithm.Interop;

/// <summary>
/// Base of the Python-backed modules: the named module is imported under the GIL on first use of
/// _module.Value, from the python folder PythonManager put on sys.path.
/// </summary>
public abstract class PythonModuleBase
{
    protected readonly PythonManager _manager;
    protected readonly Lazy<dynamic> _module;

    protected PythonModuleBase(PythonManager manager, string moduleName)
    {
        _manager = manager;
        _module = new Lazy<dynamic>(() =>
        {
            using var _ = _manager.EnsureGIL();
            return Py.Import(moduleName);
        });
    }
}
