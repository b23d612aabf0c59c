/*
 * Holds the settings used to join one wireless network, and a validator for them. The validator
 * requires an SSID and a security object. It requires a password whenever the security type is not
 * NONE, and passes the IPv4 and IPv6 settings to injected validators.
 */
using FluentValidation;

namespace Fenlevan.Edge.Server.Modules.Network.Wireless;

public class WirelessNetworkConfiguration
{

    public string? Ssid { get; set; }

    public bool AutoConnect { get; set; } = true;

    public int Priority { get; set; }

    public SecuritySettings Security { get; set; } = new();


    public class SecuritySettings
    {
        /// <summary>
        /// Because WPA2_PSK is the default, a new configuration fails validation until a password
        /// is set or the type becomes NONE.
        /// </summary>
        public WirelessNetworkSecurityType Type { get; set; } = WirelessNetworkSecurityType.WPA2_PSK;

        public string? Password { get; set; }
    }

    public IPv4Settings IPv4 { get; set; } = new();

    public IPv6Settings IPv6 { get; set; } = new();
}

internal class WirelessNetworkConfigurationValidator : AbstractValidator<WirelessNetworkConfiguration>
{
    public WirelessNetworkConfigurationValidator(IValidator<IPv4Settings> ipv4Validator, IValidator<IPv6Settings> ipv6Validator)
    {
        RuleFor(x => x.Ssid).NotEmpty();

        // Security
        RuleFor(x => x.Security).NotNull();

        When(x => x.Security.Type != WirelessNetworkSecurityType.NONE, () =>
        {
            RuleFor(x => x.Security.Password).NotEmpty();
        });

        // IPv4
        RuleFor(x => x.IPv4).NotNull().SetValidator(ipv4Validator);

        // IPv6
        RuleFor(x => x.IPv6).NotNull().SetValidator(ipv6Validator);
    }
}
