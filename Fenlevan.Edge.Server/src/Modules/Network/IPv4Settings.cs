/*
 * Describes how an interface gets its IPv4 address and DNS servers, and validates that with
 * FluentValidation. Manual addressing needs an address, mask and gateway given as IPv4 text, while
 * DHCP needs all three left null. Manual DNS needs at least one IPv4 server, and automatic DNS
 * needs an empty server list.
 */
using FluentValidation;
using System.Net;
using System.Net.Sockets;

namespace Fenlevan.Edge.Server.Modules.Network;

public class DnsSettings
{
    /// <summary>
    /// These defaults (automatic, no servers) already satisfy the automatic-DNS rule, so a fresh
    /// DnsSettings passes validation.
    /// </summary>
    public bool Automatic { get; set; } = true;
    public List<string> Servers { get; set; } = [];
}

public class IPv4Settings
{
    public enum IPv4Method
    {
        /// <summary>
        /// Zero is the enum default, so a new IPv4Settings uses DHCP unless Method is set.
        /// </summary>
        DHCP = 0,
        MANUAL = 1,
    }

    public IPv4Method Method { get; set; }
    public string? IpAddress { get; set; }
    public string? SubnetMask { get; set; }
    public string? Gateway { get; set; }
    public DnsSettings DNS { get; set; } = new();
}

internal class IPv4SettingsValidator : AbstractValidator<IPv4Settings>
{
    public IPv4SettingsValidator()
    {
        When(x => x.Method == IPv4Settings.IPv4Method.MANUAL, () =>
        {
            RuleFor(x => x.IpAddress)
            .NotNull()
            .Must(IsV4Address);

            RuleFor(x => x.SubnetMask)
            .NotNull()
            .Must(IsV4Address);

            RuleFor(x => x.Gateway)
            .NotNull()
            .Must(IsV4Address);
        });

        When(x => x.Method == IPv4Settings.IPv4Method.DHCP, () =>
        {
            RuleFor(x => x.IpAddress).Null();
            RuleFor(x => x.SubnetMask).Null();
            RuleFor(x => x.Gateway).Null();
        });

        // Manual DNS needs a non-empty server list, and every entry must be a non-null IPv4
        // address.
        When(x => !x.DNS.Automatic, ManualDNS);
        When(x => x.DNS.Automatic, () =>
        {
            RuleFor(x => x.DNS.Servers).Empty();
        });
    }

    private bool IsV4Address(string? value)
    {
        if (value is null)
        {
            return true;
        }


        return IPAddress.TryParse(value, out var ipAddress) && ipAddress.AddressFamily == AddressFamily.InterNetwork;
    }

    private void ManualIPv4()
    {
        RuleFor(x => x.IpAddress)
            .NotNull()
            .Must(IsV4Address);

        RuleFor(x => x.SubnetMask)
            .NotNull()
            .Must(IsV4Address);

        RuleFor(x => x.Gateway)
            .NotNull()
            .Must(IsV4Address);
    }

    private void DhcpIPv4()
    {
        RuleFor(x => x.IpAddress).Null();
        RuleFor(x => x.SubnetMask).Null();
        RuleFor(x => x.Gateway).Null();
    }

    private void ManualDNS()
    {
        RuleFor(x => x.DNS.Servers)
            .NotEmpty();

        RuleForEach(x => x.DNS.Servers)
            .NotNull()
            .Must(IsV4Address);
    }

    private void AutomaticDNS()
    {
        RuleFor(x => x.DNS.Servers).Empty();
    }
}
