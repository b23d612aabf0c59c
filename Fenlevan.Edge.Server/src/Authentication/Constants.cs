/*
 * Holds the fixed claim type names, the superuser role value and the customer id header name used
 * by authentication code.
 */
namespace Fenlevan.Edge.Server.Authentication;

internal static class Constants
{
    public static class ClaimTypes
    {
        public const string Roles = "roles";

        public const string CustomerId = "cid";
    }

    public static class ClaimValues
    {
        public const string SuperUser = "superuser";
    }

    public static class Headers
    {
        public const string CustomerId = "X-Customer-Id";
    }
}
