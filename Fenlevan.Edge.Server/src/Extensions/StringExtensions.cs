/*
 * Removes a prefix once from the start of a string, comparing by current culture by default. For
 * example, "api/v1" with the prefix "api/" gives "v1".
 */
namespace Fenlevan.Edge.Server.Extensions;

internal static class StringExtensions
{
    public static string RemovePrefix(this string value, string prefix, StringComparison comparison = StringComparison.CurrentCulture)
    {
        if (value.StartsWith(prefix, comparison))
        {
            return value[prefix.Length..];
        }

        return value;
    }
}
