/*
 * Reads and adds claims on a ClaimsPrincipal. It checks for the superuser role, finds the customer
 * id claim, and attaches a customer id as a separate new identity.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Claims;

namespace Fenlevan.Edge.Server.Extensions;

internal static class ClaimsPrincipalExtensions
{
    public static bool IsSuperUser(this ClaimsPrincipal principal)
        => principal.HasClaim("roles", "superuser");

    public static bool TryGetCustomerId(this ClaimsPrincipal principal, [NotNullWhen(true)] out string? customerId)
    {
        // The claim type "cid" matches in any letter case and the first match wins. With no match,
        // customerId is null and the method returns false.
        var claim = principal.Claims.FirstOrDefault(c => string.Equals("cid", c.Type, StringComparison.OrdinalIgnoreCase));
        customerId = claim?.Value;
        return claim is not null;
    }

    public static void AddCustomerIdentity(this ClaimsPrincipal principal, string customerId)
    {
        var identity = new ClaimsIdentity([new Claim("cid", customerId)]);
        principal.AddIdentity(identity);
    }
}
