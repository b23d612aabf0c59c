/*
 * Gives EF Core a value comparer for nullable string-keyed dictionaries, so change tracking
 * compares their contents rather than their references.
 */
using System.Linq.Expressions;

namespace Fenlevan.Edge.Server.Database;

public class DictionaryComparer : ValueComparer<IDictionary<string, object>?>
{
    public DictionaryComparer() : base(CreateEqualsExpression(), CreateHashCodeExpression(), CreateSnapshotExpression())
    {
    }

    private static Expression<Func<IDictionary<string, object>?, IDictionary<string, object>?, bool>> CreateEqualsExpression()
    {
        // Two dictionaries are equal when both are null, or when they have the same count and each
        // left key exists on the right with an object.Equals value. Key order does not matter.
        return (left, right) =>
            (left == null && right == null) ||
            (left != null && right != null && left.Count == right.Count &&
             left.All(lKv => right.ContainsKey(lKv.Key) && object.Equals(lKv.Value, right[lKv.Key])));
    }

    private static Expression<Func<IDictionary<string, object>, int>> CreateHashCodeExpression()
    {
        // Sorting by key first makes the hash independent of insertion order. A null value adds 0.
        return dictionary => dictionary == null
            ? 0
            : dictionary.OrderBy(kv => kv.Key).Aggregate(0, (hash, kv) =>
                HashCode.Combine(hash, HashCode.Combine(kv.Key.GetHashCode(), kv.Value == null ? 0 : kv.Value.GetHashCode())));
    }

    /// <summary>
    /// The snapshot copies the entries into a new dictionary, but the values themselves are shared,
    /// not cloned.
    /// </summary>
    private static Expression<Func<IDictionary<string, object>?, IDictionary<string, object>?>>
        CreateSnapshotExpression() => dictionary => dictionary!.ToDictionary(kv => kv.Key, kv => kv.Value);
}
