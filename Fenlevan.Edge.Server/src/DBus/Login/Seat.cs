/*
 * Client-side proxy for a login1 seat object over D-Bus. The five void methods each build a
 * method-call message addressed to the service's destination and this object's path, then send it.
 * The property getters send a query for one named property and decode the variant in the reply.
 * GetPropertiesAsync and WatchPropertiesChangedAsync share ReadProperties, which turns a
 * string-to-variant dictionary into a SeatProperties record. The change path also records which
 * keys appeared and reads the invalidated-name list with ReadArray_s.
 */
#nullable enable
#pragma warning disable 1591

namespace Fenlevan.Edge.Server.DBus.Login
{
    using Tmds.DBus.Protocol;

    /// <summary>
    /// Snapshot of seat properties. Any key missing from a reply leaves its member at the default,
    /// so Id and Sessions can be null and ActiveSession a default tuple, even with nullable
    /// enabled.
    /// </summary>
    internal record SeatProperties
    {
        public string Id { get; set; }
        /// <summary>
        /// A session id paired with the session's object path, read from a D-Bus (so) struct.
        /// </summary>
        public (string,Tmds.DBus.Protocol.ObjectPath) ActiveSession { get; set; }
        public bool CanTTY { get; set; }
        public bool CanGraphical { get; set; }
        public (string,Tmds.DBus.Protocol.ObjectPath)[] Sessions { get; set; }
        public bool IdleHint { get; set; }
        public ulong IdleSinceHint { get; set; }
        public ulong IdleSinceHintMonotonic { get; set; }
    };

    internal class Seat : Login1Object
    {
        /// <summary>
        /// Interface name used as the method-call interface and as the interface argument of
        /// property queries and change watches.
        /// </summary>
        private const string __Interface = "org.freedesktop.login1.Seat";
        public Seat(Login1Service service, ObjectPath path) : base(service, path)
        {}

        /// <summary>
        /// Sends Terminate with no arguments. The returned task carries no value and only reflects
        /// whether the call completed or failed.
        /// </summary>
        public Task TerminateAsync()
        {
            var msg = CreateTerminateMessage();
            return Connection.CallMethodAsync(msg);
        }

        /// <summary>
        /// sessionId goes out as one D-Bus string, matching the "s" signature written by
        /// CreateActivateSessionMessage.
        /// </summary>
        public Task ActivateSessionAsync(string sessionId)
        {
            var msg = CreateActivateSessionMessage(sessionId);
            return Connection.CallMethodAsync(msg);
        }

        /// <summary>
        /// vtnr is sent unchanged as a 32-bit unsigned value, with no range check here, so any
        /// check is left to the service.
        /// </summary>
        public Task SwitchToAsync(uint vtnr)
        {
            var msg = CreateSwitchToMessage(vtnr);
            return Connection.CallMethodAsync(msg);
        }

        public Task SwitchToNextAsync()
        {
            var msg = CreateSwitchToNextMessage();
            return Connection.CallMethodAsync(msg);
        }

        public Task SwitchToPreviousAsync()
        {
            var msg = CreateSwitchToPreviousMessage();
            return Connection.CallMethodAsync(msg);
        }

        /// <summary>
        /// Each getter passes this as the state argument and casts it back inside the delegate, so
        /// the reader lambda captures nothing. The ReadMessage_v_* helper chosen must match the
        /// property's D-Bus type, for example v_b for the booleans and v_t for the two 64-bit idle
        /// values.
        /// </summary>
        public Task<string> GetIdAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Id"), (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
        public Task<(string,Tmds.DBus.Protocol.ObjectPath)> GetActiveSessionAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "ActiveSession"), (Message m, object? s) => ReadMessage_v_rsoz(m, (Login1Object)s!), this);
        public Task<bool> GetCanTTYAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "CanTTY"), (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
        public Task<bool> GetCanGraphicalAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "CanGraphical"), (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
        public Task<(string,Tmds.DBus.Protocol.ObjectPath)[]> GetSessionsAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Sessions"), (Message m, object? s) => ReadMessage_v_arsoz(m, (Login1Object)s!), this);
        public Task<bool> GetIdleHintAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "IdleHint"), (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
        public Task<ulong> GetIdleSinceHintAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "IdleSinceHint"), (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
        public Task<ulong> GetIdleSinceHintMonotonicAsync() =>
            Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "IdleSinceHintMonotonic"), (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
        /// <summary>
        /// Fetches every property of the interface in one call and decodes the reply with
        /// ReadMessage_a_dict_sv. Properties absent from the reply keep their defaults.
        /// </summary>
        public Task<SeatProperties> GetPropertiesAsync()
            => Connection.CallMethodAsync(CreateGetAllPropertiesMessage(__Interface), (Message m, object? s) => ReadMessage_a_dict_sv(m, (Login1Object)s!), this);

        /// <summary>
        /// Each change notification is decoded by ReadMessage_PropertyChanges_s_a_dict_sv_as before
        /// handler sees it. handler receives either an exception or the decoded changes.
        /// </summary>
        public ValueTask<IDisposable> WatchPropertiesChangedAsync(Action<Exception?, PropertyChanges<SeatProperties>> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
           => WatchPropertiesChangedAsync(__Interface, (Message m, object? s) => ReadMessage_PropertyChanges_s_a_dict_sv_as(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
        /// <summary>
        /// Reads an a{sv} dictionary. ReadArrayStart is given DBusType.Struct because dictionary
        /// entries share struct alignment. Each entry is a key string followed by a variant whose
        /// signature is read before the typed value. When changedList is supplied, each recognised
        /// key is appended: a signal carrying only IdleHint yields a record with IdleHint set and
        /// the list ["IdleHint"].
        /// </summary>
        private static SeatProperties ReadProperties(ref Reader reader, List<string>? changedList = null)
        {
            var props = new SeatProperties();
            var arrayEnd = reader.ReadArrayStart(DBusType.Struct);
            while(reader.HasNext(arrayEnd))
            {
                var key = reader.ReadString();
                switch(key)
                {
                    case "Id":
                        // The variant's signature must be consumed before the typed read, or the
                        // reader would misread the signature bytes as the value.
                        reader.ReadSignature("s"u8);
                        props.Id = reader.ReadString();
                        changedList?.Add("Id");
                        break;
                    case "ActiveSession":
                        reader.ReadSignature("(so)"u8);
                        props.ActiveSession = ReadType_rsoz(ref reader);
                        changedList?.Add("ActiveSession");
                        break;
                    case "CanTTY":
                        reader.ReadSignature("b"u8);
                        props.CanTTY = reader.ReadBool();
                        changedList?.Add("CanTTY");
                        break;
                    case "CanGraphical":
                        reader.ReadSignature("b"u8);
                        props.CanGraphical = reader.ReadBool();
                        changedList?.Add("CanGraphical");
                        break;
                    case "Sessions":
                        reader.ReadSignature("a(so)"u8);
                        props.Sessions = ReadType_arsoz(ref reader);
                        changedList?.Add("Sessions");
                        break;
                    case "IdleHint":
                        reader.ReadSignature("b"u8);
                        props.IdleHint = reader.ReadBool();
                        changedList?.Add("IdleHint");
                        break;
                    case "IdleSinceHint":
                        reader.ReadSignature("t"u8);
                        props.IdleSinceHint = reader.ReadUInt64();
                        changedList?.Add("IdleSinceHint");
                        break;
                    case "IdleSinceHintMonotonic":
                        reader.ReadSignature("t"u8);
                        props.IdleSinceHintMonotonic = reader.ReadUInt64();
                        changedList?.Add("IdleSinceHintMonotonic");
                        break;
                    default:
                        // Unknown keys still need their value consumed so the reader lands on the
                        // next entry. ReadVariantValue reads and discards it, whatever its type.
                        reader.ReadVariantValue();
                        break;
                }
            }
            return props;
        }
        /// <summary>
        /// No-argument calls pass a default signature and write no body. MessageFlags.None leaves a
        /// reply expected, so the caller's task waits for it.
        /// </summary>
        private MessageBuffer CreateTerminateMessage()
        {
            var __writer = this.Connection.GetMessageWriter();
            __writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                signature: default,
                member: "Terminate",
                flags: MessageFlags.None);
            return __writer.CreateMessage();
        }

        /// <summary>
        /// The "s" signature must agree with the single WriteString that follows; adding a
        /// parameter means changing both.
        /// </summary>
        private MessageBuffer CreateActivateSessionMessage(string sessionId)
        {
            var __writer = this.Connection.GetMessageWriter();
            __writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                signature: "s",
                member: "ActivateSession",
                flags: MessageFlags.None);
            __writer.WriteString(sessionId);
            return __writer.CreateMessage();
        }

        /// <summary>
        /// Signature "u" pairs with the WriteUInt32 below; the two must change together.
        /// </summary>
        private MessageBuffer CreateSwitchToMessage(uint vtnr)
        {
            var __writer = this.Connection.GetMessageWriter();
            __writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                signature: "u",
                member: "SwitchTo",
                flags: MessageFlags.None);
            __writer.WriteUInt32(vtnr);
            return __writer.CreateMessage();
        }

        private MessageBuffer CreateSwitchToNextMessage()
        {
            var __writer = this.Connection.GetMessageWriter();
            __writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                signature: default,
                member: "SwitchToNext",
                flags: MessageFlags.None);
            return __writer.CreateMessage();
        }

        private MessageBuffer CreateSwitchToPreviousMessage()
        {
            var __writer = this.Connection.GetMessageWriter();
            __writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                signature: default,
                member: "SwitchToPrevious",
                flags: MessageFlags.None);
            return __writer.CreateMessage();
        }

        /// <summary>
        /// A GetAll reply body is just the dictionary, so it is read with no change list. The
        /// Login1Object argument is not used.
        /// </summary>
        internal static SeatProperties ReadMessage_a_dict_sv(Message message, Login1Object _)
        {
            var reader = message.GetBodyReader();
            return ReadProperties(ref reader);
        }
        /// <summary>
        /// The signal body holds the interface name, the changed dictionary and the invalidated
        /// names, read in that order. The interface string is skipped. ReadProperties must run
        /// before ReadArray_s on the shared reader. C# evaluates constructor arguments left to
        /// right, which keeps that order, and it also means changed.ToArray runs only after
        /// ReadProperties has filled the list.
        /// </summary>
        internal static PropertyChanges<SeatProperties> ReadMessage_PropertyChanges_s_a_dict_sv_as(Message message, Login1Object _)
        {
            var reader = message.GetBodyReader();
            reader.ReadString(); // interface
            var changed = new List<string>();
            return new PropertyChanges<SeatProperties>(
                ReadProperties(ref reader, changed),
                ReadArray_s(ref reader),
                changed.ToArray());
        }
/// <summary>
/// Reads the invalidated-property names, keeping only those SeatProperties knows: ["Id","Foo"]
/// gives ["Id"]. The list is created on the first element. An empty or all-unknown array returns an
/// empty array, never null.
/// </summary>
internal static string[] ReadArray_s(ref Reader reader)
        {
            List<string>? _value = null;
            var arrayEnd = reader.ReadArrayStart(DBusType.String);
            while(reader.HasNext(arrayEnd))
            {
                _value ??= new List<string>();
                var s = reader.ReadString();
                switch(s)
                {
                    case "Id":
                        _value.Add("Id");
                        break;
                    case "ActiveSession":
                        _value.Add("ActiveSession");
                        break;
                    case "CanTTY":
                        _value.Add("CanTTY");
                        break;
                    case "CanGraphical":
                        _value.Add("CanGraphical");
                        break;
                    case "Sessions":
                        _value.Add("Sessions");
                        break;
                    case "IdleHint":
                        _value.Add("IdleHint");
                        break;
                    case "IdleSinceHint":
                        _value.Add("IdleSinceHint");
                        break;
                    case "IdleSinceHintMonotonic":
                        _value.Add("IdleSinceHintMonotonic");
                        break;
                }
            }
            return _value?.ToArray() ?? Array.Empty<string>();
        }
    }
}
