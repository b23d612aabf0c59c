using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus;

/// <summary>
/// Base of the NetworkManager proxies: one object path on the NetworkManagerService, plus the
/// shared property messages, the properties watch and the variant readers.
/// </summary>
internal class NetworkManagerObject
{
    public NetworkManagerService Service { get; }
    public ObjectPath Path { get; }
    protected Connection Connection => Service.Connection;

    protected NetworkManagerObject(NetworkManagerService service, ObjectPath path)
        => (Service, Path) = (service, path);

    protected MessageBuffer CreateGetPropertyMessage(string @interface, string property)
    {
        var writer = Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, "org.freedesktop.DBus.Properties", "Get", "ss");
        writer.WriteString(@interface);
        writer.WriteString(property);
        return writer.CreateMessage();
    }

    protected MessageBuffer CreateGetAllPropertiesMessage(string @interface)
    {
        var writer = Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, "org.freedesktop.DBus.Properties", "GetAll", "s");
        writer.WriteString(@interface);
        return writer.CreateMessage();
    }

    protected ValueTask<IDisposable> WatchPropertiesChangedAsync<TProperties>(string @interface, MessageValueReader<PropertyChanges<TProperties>> reader, Action<Exception?, PropertyChanges<TProperties>> handler, bool emitOnCapturedContext, ObserverFlags flags)
    {
        var rule = new MatchRule
        {
            Type = MessageType.Signal,
            Sender = Service.Destination,
            Path = Path,
            Interface = "org.freedesktop.DBus.Properties",
            Member = "PropertiesChanged",
            Arg0 = @interface
        };
        return Connection.AddMatchAsync(rule, reader, (ex, changes, _, hs) => ((Action<Exception?, PropertyChanges<TProperties>>)hs!).Invoke(ex, changes), this, handler, emitOnCapturedContext, flags);
    }

    protected static Dictionary<string, VariantValue> ReadMessage_v_aesv(Message message, NetworkManagerObject _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("a{sv}"u8);
        return reader.ReadDictionaryOfStringToVariantValue();
    }

    protected static string ReadMessage_v_s(Message message, NetworkManagerObject _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("s"u8);
        return reader.ReadString();
    }

    protected static long ReadMessage_v_x(Message message, NetworkManagerObject _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("x"u8);
        return reader.ReadInt64();
    }

    protected static bool ReadMessage_v_b(Message message, NetworkManagerObject _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("b"u8);
        return reader.ReadBool();
    }

    protected static ObjectPath[] ReadMessage_v_ao(Message message, NetworkManagerObject _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("ao"u8);
        return reader.ReadArrayOfObjectPath();
    }
}
