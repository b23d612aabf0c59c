/*
 * Describes IPv6 addressing, privacy mode and DNS servers, and validates them with
 * FluentValidation. Only the manual method may carry an address, prefix length and gateway; every
 * other method, including the default AUTO, must leave all three null. The DNS rules mirror the
 * IPv4 ones but require IPv6 server addresses.
 */
using FluentValidation;
using System.Net;
using System.Net.Sockets;

namespace Fenlevan.Edge.Server.Modules.Network;

public class IPv6Settings
{
    public enum IPv6Method
    {
        AUTO = 0,
        DHCP = 1,
        MANUAL = 2,
        Disabled = 3,
    }

    public enum IPv6Privacy
    {
        Disabled = 0,
        Enabled = 1,
        PreferTemp = 2
    }

    public IPv6Method Method { get; set; }
    public string? IpAddress { get; set; }
    public int? PrefixLength { get; set; }
    public string? Gateway { get; set; }
    /// <summary>
    /// Temporary addresses are preferred unless a caller sets another mode; the validator has no
    /// rule on this value.
    /// </summary>
    public IPv6Privacy Privacy { get; set; } = IPv6Privacy.PreferTemp;
    public DnsSettings DNS { get; set; } = new();
}

internal class IPv6SettingsValidator : AbstractValidator<IPv6Settings>
{
    public IPv6SettingsValidator()
    {
        When(x => x.Method == IPv6Settings.IPv6Method.MANUAL, () =>
        {
            RuleFor(x => x.IpAddress).NotNull().Must(IsV6Address);
            // A prefix of 64 passes, while 129 or -1 fails.
            RuleFor(x => x.PrefixLength).NotNull().InclusiveBetween(0, 128);
            // Without NotNull, a manual setup may omit the gateway, but any non-null value must
            // still parse as IPv6.
            RuleFor(x => x.Gateway).Must(IsV6Address);
        });

        // This branch covers AUTO, DHCP and Disabled alike.
        When(x => x.Method != IPv6Settings.IPv6Method.MANUAL, () =>
        {
            RuleFor(x => x.IpAddress).Null();
            RuleFor(x => x.PrefixLength).Null();
            RuleFor(x => x.Gateway).Null();
        });

        When(x => !x.DNS.Automatic, ManualDNS);
        When(x => x.DNS.Automatic, () =>
        {
            RuleFor(x => x.DNS.Servers).Empty();
        });
    }

    private static bool IsV6Address(string? value)
    {
        if (value is null)
        {
            return true;
        }

        return IPAddress.TryParse(value, out var ipAddress) && ipAddress.AddressFamily == AddressFamily.InterNetworkV6;
    }

    private void ManualIPv6()
    {
        RuleFor(x => x.IpAddress)
            .NotNull()
            .Must(IsV6Address);

        RuleFor(x => x.PrefixLength)
            .NotNull()
            .InclusiveBetween(0, 128);

        RuleFor(x => x.Gateway)
            .Must(IsV6Address);
    }

    private void DhcpIPv6()
    {
        RuleFor(x => x.IpAddress).Null();
        RuleFor(x => x.PrefixLength).Null();
        RuleFor(x => x.Gateway).Null();
    }

    private void ManualDNS()
    {
        RuleFor(x => x.DNS.Servers)
            .NotEmpty();

        RuleForEach(x => x.DNS.Servers)
            .NotNull()
            .Must(IsV6Address);
    }

    private void AutomaticDNS()
    {
        RuleFor(x => x.DNS.Servers).Empty();
    }
}
