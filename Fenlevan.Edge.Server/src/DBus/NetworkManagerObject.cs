/*
 * Base for the NetworkManager proxies: it binds each proxy to its service's connection and bus
 * name and supplies readers for bodies that hold a single variant. Each reader consumes the
 * variant's signature, with the expected type passed in, before reading the value.
 */
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus;

/// <summary>
/// Base of the NetworkManager proxies: one object path on the NetworkManagerService, plus the
/// variant readers they share.
/// </summary>
internal class NetworkManagerObject : DBusObject
{
    public NetworkManagerService Service { get; }

    /// <summary>
    /// Every call from this object is sent to the service's destination on the service's
    /// connection.
    /// </summary>
    protected NetworkManagerObject(NetworkManagerService service, ObjectPath path) : base(service.Connection, service.Destination, path)
        => Service = service;

    /// <summary>
    /// Reads a string-keyed dictionary of variants wrapped in a variant; the second parameter is
    /// unused.
    /// </summary>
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
