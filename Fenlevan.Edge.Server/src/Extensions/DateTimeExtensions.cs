/*
 * Inclusive range check: a value equal to either bound counts as between.
 */
namespace Fenlevan.Edge.Server.Extensions;

internal static class DateTimeExtensions 
{
    public static bool Between(this DateTime datetime, DateTime minimum, DateTime maximum)
        => minimum <= datetime && datetime <= maximum;
}
