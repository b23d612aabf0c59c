/*
 * Reads the properties of a NetworkManager Tun device object over D-Bus. Each single-property
 * getter sends a property-get message built by the base class for this interface and decodes the
 * variant reply with a shared base-class reader. GetPropertiesAsync fetches every property at once
 * and parses the a{sv} dictionary reply into a TunProperties record. WatchPropertiesChangedAsync
 * subscribes to PropertiesChanged signals and decodes each body (interface name, changed
 * dictionary, invalidated names) with ReadMessage_PropertyChanges, reusing the same dictionary
 * parser.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;
namespace Fenlevan.Edge.Server.DBus;
internal class Tun : NetworkManagerObject
{
    /// <summary>
    /// Interface name passed to every get, get-all and watch request, so only properties of this
    /// interface are requested.
    /// </summary>
    private const string __Interface  = "org.freedesktop.NetworkManager.Device.Tun";
    public Tun(NetworkManagerService service, ObjectPath path) : base (service, path)
    {}
    /// <summary>
    /// Owner is a signed 64-bit 'x' value. The object itself is passed as call state and cast back
    /// inside the lambda, so the lambda captures nothing.
    /// </summary>
    public Task<long> GetOwnerAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Owner"), (m, s) => ReadMessage_v_x(m, (NetworkManagerObject)s), this);
    public Task<long> GetGroupAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Group"), (m, s) => ReadMessage_v_x(m, (NetworkManagerObject)s), this);
    public Task<string> GetModeAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Mode"), (m, s) => ReadMessage_v_s(m, (NetworkManagerObject)s), this);
    public Task<bool> GetNoPiAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "NoPi"), (m, s) => ReadMessage_v_b(m, (NetworkManagerObject)s), this);
    public Task<bool> GetVnetHdrAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "VnetHdr"), (m, s) => ReadMessage_v_b(m, (NetworkManagerObject)s), this);
    public Task<bool> GetMultiQueueAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "MultiQueue"), (m, s) => ReadMessage_v_b(m, (NetworkManagerObject)s), this);
    public Task<string> GetHwAddressAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "HwAddress"), (m, s) => ReadMessage_v_s(m, (NetworkManagerObject)s), this);
    /// <summary>
    /// The whole dictionary is parsed by ReadProperties. Keys it does not know are skipped rather
    /// than failing the call.
    /// </summary>
    public Task<TunProperties> GetPropertiesAsync() => Connection.CallMethodAsync(CreateGetAllPropertiesMessage(__Interface), (m, s) => ReadProperties(m, (NetworkManagerObject)s), this);
    public ValueTask<IDisposable> WatchPropertiesChangedAsync(Action<Exception?, PropertyChanges<TunProperties>> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => WatchPropertiesChangedAsync(__Interface, (m, s) => ReadMessage_PropertyChanges(m, (NetworkManagerObject)s), handler, emitOnCapturedContext, flags);
    /// <summary>
    /// The reader is passed by ref so its position carries back to the caller;
    /// ReadMessage_PropertyChanges relies on this to read the invalidated array right after the
    /// dictionary.
    /// </summary>
    private static TunProperties ReadProperties(ref Reader reader, List<string>? changedList = null)
    {
        var props = new TunProperties();
        // Dictionary entries are aligned like structs in the D-Bus wire format, hence
        // DBusType.Struct for an a{sv} array.
        var dict_end = reader.ReadArrayStart(DBusType.Struct);
        while(reader.HasNext(dict_end))
        {
            var key = reader.ReadString();
            switch(key)
            {
                case "Owner":
                    // Each value is a variant, so its signature must be consumed before the value
                    // itself can be read.
                    reader.ReadSignature("x"u8);
                    props.Owner = reader.ReadInt64();
                    // Only keys present in the message are recorded. For example, a signal
                    // carrying just Mode yields a changed list of ["Mode"], while Owner keeps its
                    // default 0.
                    if (changedList is not null) changedList.Add("Owner");
                    break;
                case "Group":
                    reader.ReadSignature("x"u8);
                    props.Group = reader.ReadInt64();
                    if (changedList is not null) changedList.Add("Group");
                    break;
                case "Mode":
                    reader.ReadSignature("s"u8);
                    props.Mode = reader.ReadString();
                    if (changedList is not null) changedList.Add("Mode");
                    break;
                case "NoPi":
                    reader.ReadSignature("b"u8);
                    props.NoPi = reader.ReadBool();
                    if (changedList is not null) changedList.Add("NoPi");
                    break;
                case "VnetHdr":
                    reader.ReadSignature("b"u8);
                    props.VnetHdr = reader.ReadBool();
                    if (changedList is not null) changedList.Add("VnetHdr");
                    break;
                case "MultiQueue":
                    reader.ReadSignature("b"u8);
                    props.MultiQueue = reader.ReadBool();
                    if (changedList is not null) changedList.Add("MultiQueue");
                    break;
                case "HwAddress":
                    reader.ReadSignature("s"u8);
                    props.HwAddress = reader.ReadString();
                    if (changedList is not null) changedList.Add("HwAddress");
                    break;
                // Consuming the unknown variant's signature and value keeps the reader aligned on
                // the next dictionary entry.
                default :
                    reader.ReadVariantValue();
                    break;
            }
        }
        return props;
    }
    /// <summary>
    /// The unused second parameter only matches the reply-decoder delegate shape used by
    /// GetPropertiesAsync.
    /// </summary>
    internal static TunProperties ReadProperties(Message message, NetworkManagerObject _)
    {
        var reader = message.GetBodyReader();
        return ReadProperties(ref reader);
    }
    internal static PropertyChanges<TunProperties> ReadMessage_PropertyChanges(Message message, NetworkManagerObject _)
    {
        var reader = message.GetBodyReader();
        // The interface name is read only to move the reader past it to the changed dictionary.
        var ns = reader.ReadString();
        var changedList = new List<string>();
        // C# evaluates arguments left to right, so the dictionary is consumed and changedList
        // filled before ReadInvalidated reads the array and before ToArray copies the list.
        return new PropertyChanges<TunProperties> (ReadProperties(ref reader, changedList), ReadInvalidated(ref reader), changedList.ToArray());
    }
    internal static string[] ReadInvalidated(ref Reader reader)
    {
        // The list is created only when the array has an element; an empty array returns the
        // shared Array.Empty instance.
        List<string>? invalidated_list = null;
        var array_end = reader.ReadArrayStart(DBusType.String);
        while(reader.HasNext(array_end))
        {
            if (invalidated_list is null) invalidated_list = new List<string>();
            var value = reader.ReadString();
            // Names not in this list are dropped. For example, ["Mode","Foo"] yields ["Mode"].
            switch (value)
            {
                case "Owner":
                    invalidated_list!.Add("Owner");
                    break;
                case "Group":
                    invalidated_list!.Add("Group");
                    break;
                case "Mode":
                    invalidated_list!.Add("Mode");
                    break;
                case "NoPi":
                    invalidated_list!.Add("NoPi");
                    break;
                case "VnetHdr":
                    invalidated_list!.Add("VnetHdr");
                    break;
                case "MultiQueue":
                    invalidated_list!.Add("MultiQueue");
                    break;
                case "HwAddress":
                    invalidated_list!.Add("HwAddress");
                    break;
            }
        }
        return invalidated_list?.ToArray() ?? Array.Empty<string>();
    }
}
/// <summary>
/// Properties missing from a reply keep their defaults: 0 for the integers, false for the flags and
/// null for the strings. Only a changed list tells a default apart from a received value.
/// </summary>
internal record TunProperties
{
    private Int64 _Owner_ = default(Int64);
    public Int64 Owner
    {
        get => _Owner_;
        set => _Owner_ = value;
    }
    private Int64 _Group_ = default(Int64);
    public Int64 Group
    {
        get => _Group_;
        set => _Group_ = value;
    }
    private string? _Mode_;
    public string? Mode
    {
        get => _Mode_;
        set => _Mode_ = value;
    }
    private bool _NoPi_ = default(bool);
    public bool NoPi
    {
        get => _NoPi_;
        set => _NoPi_ = value;
    }
    private bool _VnetHdr_ = default(bool);
    public bool VnetHdr
    {
        get => _VnetHdr_;
        set => _VnetHdr_ = value;
    }
    private bool _MultiQueue_ = default(bool);
    public bool MultiQueue
    {
        get => _MultiQueue_;
        set => _MultiQueue_ = value;
    }
    private string? _HwAddress_;
    public string? HwAddress
    {
        get => _HwAddress_;
        set => _HwAddress_ = value;
    }
}
