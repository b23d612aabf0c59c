/*
 * Imports Python modules by name on first request, holding the GIL from the manager, and caches
 * each module for later calls.
 */
using System.Collections.Concurrent;
using Python.Runtime;

namespace Fenlevan.Edge.Algorithm.Interop;

public class PythonModuleRegistry
{
    private PythonManager _manager;
    private readonly ConcurrentDictionary<string, object> _cache;

    public PythonModuleRegistry(PythonManager manager)
    {
        _manager = manager;
        _cache = new ConcurrentDictionary<string, object>();
    }

    public object Get(string moduleName)
    {
        // Concurrent first requests for one name may each run the import, but only one result is
        // stored and returned.
        return _cache.GetOrAdd(moduleName, name =>
        {
            using var _ = _manager.EnsureGIL();
            return Py.Import(name);
        });
    }
}
