/*
 * Looks up a string-keyed dictionary of reference values and returns null instead of throwing when
 * the key is absent.
 */
using System.Diagnostics.CodeAnalysis;

namespace Fenlevan.Edge.Server.Extensions;

internal static class DictionaryExtensions
{
    public static T? GetValueOrDefault<T>(this IDictionary<string, T> dictionary, string key)
        where T : class
    {
        if (!dictionary.TryGetValue(key, out var value))
        {
            return null;
        }

        return value;
    }
}
