/*
 * Builds org.freedesktop.DBus.Properties Get and GetAll messages for one destination and object
 * path, and subscribes to that object's PropertiesChanged signal. Derived classes use these
 * helpers to read and watch the properties of their own interface.
 */
using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus;

/// <summary>
/// Shared by the login1 and NetworkManager proxy bases: one object path of a bus name on a
/// connection, with the property messages and the properties watch.
/// </summary>
internal abstract class DBusObject(Connection connection, string destination, ObjectPath path)
{
    public ObjectPath Path { get; } = path;
    protected Connection Connection { get; } = connection;

    protected MessageBuffer CreateGetPropertyMessage(string @interface, string property)
    {
        var writer = Connection.GetMessageWriter();
        // The signature "ss" describes the two strings written next, interface name first and then
        // property name, so their order must not change.
        writer.WriteMethodCallHeader(destination, Path, "org.freedesktop.DBus.Properties", "Get", "ss");
        writer.WriteString(@interface);
        writer.WriteString(property);
        return writer.CreateMessage();
    }

    protected MessageBuffer CreateGetAllPropertiesMessage(string @interface)
    {
        var writer = Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(destination, Path, "org.freedesktop.DBus.Properties", "GetAll", "s");
        writer.WriteString(@interface);
        return writer.CreateMessage();
    }

    protected ValueTask<IDisposable> WatchPropertiesChangedAsync<TProperties>(string @interface, MessageValueReader<PropertyChanges<TProperties>> reader, Action<Exception?, PropertyChanges<TProperties>> handler, bool emitOnCapturedContext, ObserverFlags flags)
    {
        // Arg0 filters on the signal's first argument, the interface name, so changes on other
        // interfaces of the same object are not delivered.
        var rule = new MatchRule
        {
            Type = MessageType.Signal,
            Sender = destination,
            Path = Path,
            Interface = "org.freedesktop.DBus.Properties",
            Member = "PropertiesChanged",
            Arg0 = @interface
        };
        // The handler is passed as state and cast back inside the lambda, so the lambda uses only
        // its own parameters. Disposing the returned object ends the watch.
        return Connection.AddMatchAsync(rule, reader, (ex, changes, _, hs) => ((Action<Exception?, PropertyChanges<TProperties>>)hs!).Invoke(ex, changes), this, handler, emitOnCapturedContext, flags);
    }
}
