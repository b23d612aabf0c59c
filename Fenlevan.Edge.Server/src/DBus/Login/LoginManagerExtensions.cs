/*
 * Wraps a D-Bus property-change notification as the property values plus the names reported
 * changed or invalidated, and adds extension methods that build the login1 service proxy from a
 * connection and then its manager proxy from that service.
 */
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus.Login;

internal class PropertyChanges<TProperties>(TProperties properties, string[] invalidated, string[] changed)
{
    public TProperties Properties { get; } = properties;
    public string[] Invalidated { get; } = invalidated;
    public string[] Changed { get; } = changed;

    public bool HasChanged(string property)
    {
        // Array.IndexOf compares with default string equality, so the match is exact and
        // case-sensitive.
        return Array.IndexOf(Changed, property) != -1;
    }

    public bool IsInvalidated(string property)
    {
        return Array.IndexOf(Invalidated, property) != -1;
    }
}

static internal class LoginManagerExtensions
{
    static public Login1Service CreateLoginService(this Connection connection)
    {
        return new Login1Service(connection, "org.freedesktop.login1");
    }

    static public Manager CreateLoginManager(this Login1Service service)
    {
        return new Manager(service, "/org/freedesktop/login1");
    }
}
