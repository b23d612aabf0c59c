/*
 * Reads and writes the message bodies for the login1 proxies built on this base, and subscribes
 * them to signals. Each ReadMessage helper takes a received message, starts a body reader at its
 * beginning and reads the values in the order the body carries them; those with v_ first consume a
 * variant's signature. The ReadType helpers continue on a reader the caller has already
 * positioned, so the array readers can reuse the struct readers. Signal watches go through the
 * service's connection with a match rule for one sender, path, interface and member.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus.Login;

/// <summary>
/// Base of the login1 proxies: one object path on the Login1Service, plus the shared signal
/// watches and the body readers and writers the proxies call.
/// </summary>
internal class Login1Object : DBusObject
{
    /// <summary>
    /// The service that made this proxy; its Connection and Destination go to the base, so every
    /// call from this object is sent to that bus name on that connection.
    /// </summary>
    public Login1Service Service { get; }

    protected Login1Object(Login1Service service, ObjectPath path) : base(service.Connection, service.Destination, path)
        => Service = service;

    /// <summary>
    /// Registers a match rule for one signal and returns the registration; the reader turns each
    /// matching message into a TArg, and the handler receives an exception slot together with that
    /// value.
    /// </summary>
    protected ValueTask<IDisposable> WatchSignalAsync<TArg>(string sender, string @interface, ObjectPath path, string signal, MessageValueReader<TArg> reader, Action<Exception?, TArg> handler, bool emitOnCapturedContext, ObserverFlags flags)
    {
        // Sender, path, interface and member all have to match, and only signal messages are
        // considered, so method calls and replies on the same path are ignored.
        var rule = new MatchRule { Type = MessageType.Signal, Sender = sender, Path = path, Interface = @interface, Member = signal };
        // This object is passed as the reader state and the handler as the handler state; the
        // lambda casts the handler back instead of capturing it, so it closes over nothing.
        return Connection.AddMatchAsync(rule, reader, (ex, arg, _, hs) => ((Action<Exception?, TArg>)hs!).Invoke(ex, arg), this, handler, emitOnCapturedContext, flags);
    }

    /// <summary>
    /// For signals whose body is not needed: the reader ignores the message and yields null, and
    /// the wrapper drops that value before calling the handler.
    /// </summary>
    protected ValueTask<IDisposable> WatchSignalAsync(string sender, string @interface, ObjectPath path, string signal, Action<Exception?> handler, bool emitOnCapturedContext, ObserverFlags flags)
        => WatchSignalAsync<object?>(sender, @interface, path, signal, (_, _) => null, (ex, _) => handler(ex), emitOnCapturedContext, flags);

    /// <summary>
    /// Reads one object path from the start of the body; the second parameter is unused here, as in
    /// every reader in this class.
    /// </summary>
    protected static ObjectPath ReadMessage_o(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return reader.ReadObjectPath();
    }

    protected static string ReadMessage_s(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return reader.ReadString();
    }

    protected static bool ReadMessage_b(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return reader.ReadBool();
    }

    /// <summary>
    /// Reads a file descriptor passed with the message and wraps it as a SafeFileHandle; the caller
    /// owns the returned handle and disposing it closes the descriptor.
    /// </summary>
    protected static SafeHandle ReadMessage_h(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return reader.ReadHandle<SafeFileHandle>()!;
    }

    /// <summary>
    /// The tuple members are read in body order; each read moves the reader forward and D-Bus
    /// values are aligned by type, so swapping the reads would misread the body.
    /// </summary>
    protected static (string, ObjectPath) ReadMessage_so(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return (reader.ReadString(), reader.ReadObjectPath());
    }

    protected static (uint, ObjectPath) ReadMessage_uo(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return (reader.ReadUInt32(), reader.ReadObjectPath());
    }

    protected static (bool, Dictionary<string, VariantValue>) ReadMessage_baesv(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return (reader.ReadBool(), reader.ReadDictionaryOfStringToVariantValue());
    }

    /// <summary>
    /// ReadArrayStart returns the position where the array ends, and HasNext keeps the loop going
    /// until the reader reaches it, so an empty array yields an empty result.
    /// </summary>
    protected static (string, uint, string, string, ObjectPath)[] ReadMessage_arsussoz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        var items = new List<(string, uint, string, string, ObjectPath)>();
        var end = reader.ReadArrayStart(DBusType.Struct);
        while (reader.HasNext(end))
        {
            // Under D-Bus alignment rules each struct element starts on an 8-byte boundary, so the
            // reader is aligned before the fields are read.
            reader.AlignStruct();
            items.Add((reader.ReadString(), reader.ReadUInt32(), reader.ReadString(), reader.ReadString(), reader.ReadObjectPath()));
        }
        return items.ToArray();
    }

    protected static (uint, string, ObjectPath)[] ReadMessage_arusoz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        var items = new List<(uint, string, ObjectPath)>();
        var end = reader.ReadArrayStart(DBusType.Struct);
        while (reader.HasNext(end))
        {
            reader.AlignStruct();
            items.Add((reader.ReadUInt32(), reader.ReadString(), reader.ReadObjectPath()));
        }
        return items.ToArray();
    }

    /// <summary>
    /// Delegates to ReadType_arsoz, which also serves the variant form further down.
    /// </summary>
    protected static (string, ObjectPath)[] ReadMessage_arsoz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return ReadType_arsoz(ref reader);
    }

    protected static (string, string, string, string, uint, uint)[] ReadMessage_arssssuuz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        var items = new List<(string, string, string, string, uint, uint)>();
        var end = reader.ReadArrayStart(DBusType.Struct);
        while (reader.HasNext(end))
        {
            reader.AlignStruct();
            items.Add((reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadUInt32(), reader.ReadUInt32()));
        }
        return items.ToArray();
    }

    /// <summary>
    /// Reads eight values in a row, one of them a file descriptor that the caller must dispose.
    /// </summary>
    protected static (string, ObjectPath, string, SafeHandle, uint, string, uint, bool) ReadMessage_soshusub(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return (reader.ReadString(), reader.ReadObjectPath(), reader.ReadString(), reader.ReadHandle<SafeFileHandle>()!, reader.ReadUInt32(), reader.ReadString(), reader.ReadUInt32(), reader.ReadBool());
    }

    protected static (SafeHandle, bool) ReadMessage_hb(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return (reader.ReadHandle<SafeFileHandle>()!, reader.ReadBool());
    }

    protected static (uint, uint, string) ReadMessage_uus(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return (reader.ReadUInt32(), reader.ReadUInt32(), reader.ReadString());
    }

    protected static (uint, uint, SafeHandle) ReadMessage_uuh(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return (reader.ReadUInt32(), reader.ReadUInt32(), reader.ReadHandle<SafeFileHandle>()!);
    }

    /// <summary>
    /// The body holds one variant: its signature is consumed first, with the expected one passed
    /// in, and then its boolean value is read.
    /// </summary>
    protected static bool ReadMessage_v_b(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("b"u8);
        return reader.ReadBool();
    }

    protected static string ReadMessage_v_s(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("s"u8);
        return reader.ReadString();
    }

    protected static uint ReadMessage_v_u(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("u"u8);
        return reader.ReadUInt32();
    }

    protected static ulong ReadMessage_v_t(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("t"u8);
        return reader.ReadUInt64();
    }

    protected static string[] ReadMessage_v_as(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("as"u8);
        return reader.ReadArrayOfString();
    }

    /// <summary>
    /// The variant holds a struct of a string and an unsigned 64-bit number; ReadType_rstz aligns
    /// to the struct and reads both.
    /// </summary>
    protected static (string, ulong) ReadMessage_v_rstz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("(st)"u8);
        return ReadType_rstz(ref reader);
    }

    protected static (string, ObjectPath) ReadMessage_v_rsoz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("(so)"u8);
        return ReadType_rsoz(ref reader);
    }

    protected static (uint, ObjectPath) ReadMessage_v_ruoz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("(uo)"u8);
        return ReadType_ruoz(ref reader);
    }

    protected static (string, ObjectPath)[] ReadMessage_v_arsoz(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        reader.ReadSignature("a(so)"u8);
        return ReadType_arsoz(ref reader);
    }

    /// <summary>
    /// Aligns to the struct itself before reading, so a caller can invoke it directly on each
    /// element of an array.
    /// </summary>
    protected static (string, ulong) ReadType_rstz(ref Reader reader)
    {
        reader.AlignStruct();
        return (reader.ReadString(), reader.ReadUInt64());
    }

    protected static (string, ObjectPath) ReadType_rsoz(ref Reader reader)
    {
        reader.AlignStruct();
        return (reader.ReadString(), reader.ReadObjectPath());
    }

    protected static (uint, ObjectPath) ReadType_ruoz(ref Reader reader)
    {
        reader.AlignStruct();
        return (reader.ReadUInt32(), reader.ReadObjectPath());
    }

    /// <summary>
    /// Unlike the ReadMessage array readers, this loop has no AlignStruct of its own, because
    /// ReadType_rsoz aligns each element.
    /// </summary>
    protected static (string, ObjectPath)[] ReadType_arsoz(ref Reader reader)
    {
        var items = new List<(string, ObjectPath)>();
        var end = reader.ReadArrayStart(DBusType.Struct);
        while (reader.HasNext(end))
        {
            items.Add(ReadType_rsoz(ref reader));
        }
        return items.ToArray();
    }

    /// <summary>
    /// Writes an array of structs, each holding a name and a variant; WriteArrayEnd uses the
    /// position from WriteArrayStart to fill in the array length, so the two calls must wrap every
    /// element. An empty input writes an empty array.
    /// </summary>
    protected static void WriteType_arsvz(ref MessageWriter writer, (string, VariantValue)[] value)
    {
        var start = writer.WriteArrayStart(DBusType.Struct);
        foreach (var (name, variant) in value)
        {
            writer.WriteStructureStart();
            writer.WriteString(name);
            writer.WriteVariant(variant);
        }
        writer.WriteArrayEnd(start);
    }
}
