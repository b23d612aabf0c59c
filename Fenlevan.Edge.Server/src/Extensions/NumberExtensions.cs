namespace Fenlevan.Edge.Server.Extensions;

internal static class NumberExtensions
{
    /// <summary>
    /// Rounds down to a multiple of bucketSize, e.g. 7.3 with 2.5 gives 5.0 and -0.1 with 1 gives
    /// -1; a zero bucketSize throws for decimal.
    /// </summary>
    public static decimal Bin(this decimal value, decimal bucketSize)
        => Math.Floor(value / bucketSize) * bucketSize;

    /// <summary>
    /// Computed in double; a zero bucketSize yields infinity or NaN instead of throwing.
    /// </summary>
    public static float Bin(this float value, float bucketSize)
        => (float)(Math.Floor(value / bucketSize) * bucketSize);

    /// <summary>
    /// The middle sample, or the mean of the two middle ones for an even count.
    /// </summary>
    public static float Median(this IEnumerable<float> values)
    {
        var sorted = values.Order().ToArray();
        int middle = sorted.Length / 2;
        return sorted.Length % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2f;
    }
}
