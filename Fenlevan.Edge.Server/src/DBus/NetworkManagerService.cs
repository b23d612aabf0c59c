using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus;

/// <summary>
/// Holds the connection and bus name that every NetworkManager proxy built on it uses for its calls.
/// </summary>
internal class NetworkManagerService(Connection connection, string destination)
{
    public Connection Connection { get; } = connection;
    public string Destination { get; } = destination;
}
