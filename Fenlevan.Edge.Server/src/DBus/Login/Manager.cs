/*
 * Client proxy for the org.freedesktop.login1.Manager D-Bus interface, built on
 * Tmds.DBus.Protocol. Each call method takes a writer from the shared connection and writes a
 * method-call header. It then writes the arguments in the order its signature string gives and
 * sends the message with CallMethodAsync, paired with a non-capturing reply decoder that gets this
 * object back as state. Property access goes through org.freedesktop.DBus.Properties: single Get
 * and Set calls, a GetAll reply decoded by ReadProperties into ManagerProperties, and
 * PropertiesChanged signals decoded into a PropertyChanges record. Signal watchers return an
 * IDisposable that ends the subscription when disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Tmds.DBus.Protocol;
namespace Fenlevan.Edge.Server.DBus.Login;
/// <summary>
/// Holds no fields of its own: every member works through the Connection, Service.Destination and
/// Path inherited from Login1Object, so one instance addresses one manager object on one bus name.
/// </summary>
internal class Manager : Login1Object
{
    /// <summary>
    /// Interface name put into every method-call header and signal match here, and passed as the
    /// interface argument of the Properties Get, Set and GetAll calls. The Set methods write it
    /// into the body instead, because their header names org.freedesktop.DBus.Properties.
    /// </summary>
    private const string __Interface = "org.freedesktop.login1.Manager";
    /// <summary>
    /// Decodes an a{sv} property dictionary into a new ManagerProperties by walking its entries and
    /// switching on each key. It serves both the GetAll reply, where changedList is null, and the
    /// changed part of a PropertiesChanged signal, where a list is passed in. A property absent
    /// from the dictionary keeps whatever initial value ManagerProperties gives it. Only
    /// changedList lets a caller tell an absent property from one the service sent.
    /// </summary>
    private static ManagerProperties ReadProperties(ref Reader reader, List<string>? changedList = null)
    {
        var result = new ManagerProperties();
        // Dictionary entries are aligned like structs on the wire, so the array is opened as
        // Struct. The returned end marker bounds the loop, and an empty dictionary makes HasNext
        // false at once, so the untouched result is returned.
        var dictEnd0 = reader.ReadArrayStart(DBusType.Struct);
        while (reader.HasNext(dictEnd0))
        {
            // Each entry is a string key followed by a variant. The key has to be consumed first
            // so the switch can choose the reader that matches the value's type.
            var key0 = reader.ReadString();
            switch (key0)
            {
                case "EnableWallMessages":
                    // A variant carries its own type signature ahead of the value. Reading it with
                    // the expected signature leaves the reader on the value itself. Each case
                    // passes the signature of its own D-Bus type: b for bool, s for string, u for
                    // uint32, t for uint64, as for a string array.
                    reader.ReadSignature("b"u8);
                    result.EnableWallMessages = reader.ReadBool();
                    // Only the PropertiesChanged path supplies a list, and recording the name is
                    // how that caller learns which fields of the result were sent. If a key
                    // appeared twice, the later value would overwrite the earlier one and the name
                    // would be listed twice.
                    if (changedList is not null)
                    {
                        changedList.Add("EnableWallMessages");
                    }
                    break;
                case "WallMessage":
                    reader.ReadSignature("s"u8);
                    result.WallMessage = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("WallMessage");
                    }
                    break;
                case "NAutoVTs":
                    reader.ReadSignature("u"u8);
                    // NAutoVTs is the only uint32 property and uses the u signature; every other
                    // numeric property here is a uint64 read with t.
                    result.NAutoVTs = reader.ReadUInt32();
                    if (changedList is not null)
                    {
                        changedList.Add("NAutoVTs");
                    }
                    break;
                case "KillOnlyUsers":
                    reader.ReadSignature("as"u8);
                    // ReadArrayOfString consumes the whole as payload, so the reader lands on the
                    // start of the next dictionary entry.
                    result.KillOnlyUsers = reader.ReadArrayOfString();
                    if (changedList is not null)
                    {
                        changedList.Add("KillOnlyUsers");
                    }
                    break;
                case "KillExcludeUsers":
                    reader.ReadSignature("as"u8);
                    result.KillExcludeUsers = reader.ReadArrayOfString();
                    if (changedList is not null)
                    {
                        changedList.Add("KillExcludeUsers");
                    }
                    break;
                case "KillUserProcesses":
                    reader.ReadSignature("b"u8);
                    result.KillUserProcesses = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("KillUserProcesses");
                    }
                    break;
                case "RebootParameter":
                    reader.ReadSignature("s"u8);
                    result.RebootParameter = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("RebootParameter");
                    }
                    break;
                case "RebootToFirmwareSetup":
                    reader.ReadSignature("b"u8);
                    result.RebootToFirmwareSetup = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("RebootToFirmwareSetup");
                    }
                    break;
                case "RebootToBootLoaderMenu":
                    reader.ReadSignature("t"u8);
                    // The t signature maps to ulong, and values are stored exactly as read. No
                    // unit conversion happens, so fields whose names end in USec hold the raw
                    // number the service sent.
                    result.RebootToBootLoaderMenu = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("RebootToBootLoaderMenu");
                    }
                    break;
                case "RebootToBootLoaderEntry":
                    reader.ReadSignature("s"u8);
                    result.RebootToBootLoaderEntry = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("RebootToBootLoaderEntry");
                    }
                    break;
                case "BootLoaderEntries":
                    reader.ReadSignature("as"u8);
                    result.BootLoaderEntries = reader.ReadArrayOfString();
                    if (changedList is not null)
                    {
                        changedList.Add("BootLoaderEntries");
                    }
                    break;
                case "IdleHint":
                    reader.ReadSignature("b"u8);
                    result.IdleHint = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("IdleHint");
                    }
                    break;
                case "IdleSinceHint":
                    reader.ReadSignature("t"u8);
                    result.IdleSinceHint = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("IdleSinceHint");
                    }
                    break;
                case "IdleSinceHintMonotonic":
                    reader.ReadSignature("t"u8);
                    result.IdleSinceHintMonotonic = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("IdleSinceHintMonotonic");
                    }
                    break;
                case "BlockInhibited":
                    reader.ReadSignature("s"u8);
                    result.BlockInhibited = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("BlockInhibited");
                    }
                    break;
                case "DelayInhibited":
                    reader.ReadSignature("s"u8);
                    result.DelayInhibited = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("DelayInhibited");
                    }
                    break;
                case "InhibitDelayMaxUSec":
                    reader.ReadSignature("t"u8);
                    result.InhibitDelayMaxUSec = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("InhibitDelayMaxUSec");
                    }
                    break;
                case "UserStopDelayUSec":
                    reader.ReadSignature("t"u8);
                    result.UserStopDelayUSec = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("UserStopDelayUSec");
                    }
                    break;
                case "HandlePowerKey":
                    reader.ReadSignature("s"u8);
                    result.HandlePowerKey = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandlePowerKey");
                    }
                    break;
                case "HandlePowerKeyLongPress":
                    reader.ReadSignature("s"u8);
                    result.HandlePowerKeyLongPress = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandlePowerKeyLongPress");
                    }
                    break;
                case "HandleRebootKey":
                    reader.ReadSignature("s"u8);
                    result.HandleRebootKey = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleRebootKey");
                    }
                    break;
                case "HandleRebootKeyLongPress":
                    reader.ReadSignature("s"u8);
                    result.HandleRebootKeyLongPress = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleRebootKeyLongPress");
                    }
                    break;
                case "HandleSuspendKey":
                    reader.ReadSignature("s"u8);
                    result.HandleSuspendKey = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleSuspendKey");
                    }
                    break;
                case "HandleSuspendKeyLongPress":
                    reader.ReadSignature("s"u8);
                    result.HandleSuspendKeyLongPress = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleSuspendKeyLongPress");
                    }
                    break;
                case "HandleHibernateKey":
                    reader.ReadSignature("s"u8);
                    result.HandleHibernateKey = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleHibernateKey");
                    }
                    break;
                case "HandleHibernateKeyLongPress":
                    reader.ReadSignature("s"u8);
                    result.HandleHibernateKeyLongPress = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleHibernateKeyLongPress");
                    }
                    break;
                case "HandleLidSwitch":
                    reader.ReadSignature("s"u8);
                    result.HandleLidSwitch = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleLidSwitch");
                    }
                    break;
                case "HandleLidSwitchExternalPower":
                    reader.ReadSignature("s"u8);
                    result.HandleLidSwitchExternalPower = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleLidSwitchExternalPower");
                    }
                    break;
                case "HandleLidSwitchDocked":
                    reader.ReadSignature("s"u8);
                    result.HandleLidSwitchDocked = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("HandleLidSwitchDocked");
                    }
                    break;
                case "HoldoffTimeoutUSec":
                    reader.ReadSignature("t"u8);
                    result.HoldoffTimeoutUSec = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("HoldoffTimeoutUSec");
                    }
                    break;
                case "IdleAction":
                    reader.ReadSignature("s"u8);
                    result.IdleAction = reader.ReadString();
                    if (changedList is not null)
                    {
                        changedList.Add("IdleAction");
                    }
                    break;
                case "IdleActionUSec":
                    reader.ReadSignature("t"u8);
                    result.IdleActionUSec = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("IdleActionUSec");
                    }
                    break;
                case "PreparingForShutdown":
                    reader.ReadSignature("b"u8);
                    result.PreparingForShutdown = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("PreparingForShutdown");
                    }
                    break;
                case "PreparingForSleep":
                    reader.ReadSignature("b"u8);
                    result.PreparingForSleep = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("PreparingForSleep");
                    }
                    break;
                case "ScheduledShutdown":
                    // ScheduledShutdown is the only struct-valued property. Its variant signature
                    // is (st), and ReadType_rstz reads the string and uint64 pair into the
                    // (string, ulong) tuple that GetScheduledShutdownAsync also returns.
                    reader.ReadSignature("(st)"u8);
                    result.ScheduledShutdown = ReadType_rstz(ref reader);
                    if (changedList is not null)
                    {
                        changedList.Add("ScheduledShutdown");
                    }
                    break;
                case "Docked":
                    reader.ReadSignature("b"u8);
                    result.Docked = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("Docked");
                    }
                    break;
                case "LidClosed":
                    reader.ReadSignature("b"u8);
                    result.LidClosed = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("LidClosed");
                    }
                    break;
                case "OnExternalPower":
                    reader.ReadSignature("b"u8);
                    result.OnExternalPower = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("OnExternalPower");
                    }
                    break;
                case "RemoveIPC":
                    reader.ReadSignature("b"u8);
                    result.RemoveIPC = reader.ReadBool();
                    if (changedList is not null)
                    {
                        changedList.Add("RemoveIPC");
                    }
                    break;
                case "RuntimeDirectorySize":
                    reader.ReadSignature("t"u8);
                    result.RuntimeDirectorySize = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("RuntimeDirectorySize");
                    }
                    break;
                case "RuntimeDirectoryInodesMax":
                    reader.ReadSignature("t"u8);
                    result.RuntimeDirectoryInodesMax = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("RuntimeDirectoryInodesMax");
                    }
                    break;
                case "InhibitorsMax":
                    reader.ReadSignature("t"u8);
                    result.InhibitorsMax = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("InhibitorsMax");
                    }
                    break;
                case "NCurrentInhibitors":
                    reader.ReadSignature("t"u8);
                    result.NCurrentInhibitors = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("NCurrentInhibitors");
                    }
                    break;
                case "SessionsMax":
                    reader.ReadSignature("t"u8);
                    result.SessionsMax = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("SessionsMax");
                    }
                    break;
                case "NCurrentSessions":
                    reader.ReadSignature("t"u8);
                    result.NCurrentSessions = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("NCurrentSessions");
                    }
                    break;
                case "StopIdleSessionUSec":
                    reader.ReadSignature("t"u8);
                    result.StopIdleSessionUSec = reader.ReadUInt64();
                    if (changedList is not null)
                    {
                        changedList.Add("StopIdleSessionUSec");
                    }
                    break;
                default:
                    // Keys not listed above still have a variant after them. ReadVariantValue
                    // steps over it so the next key is read from the right offset, and the unknown
                    // name is not added to changedList.
                    reader.ReadVariantValue();
                    break;
            }
        }
        // Returned even when no key matched, so an empty or all-unknown dictionary yields an
        // object holding only initial values.
        return result;
    }
    /// <summary>
    /// The service supplies the destination bus name, and path supplies the object path, for every
    /// header written below.
    /// </summary>
    public Manager(Login1Service service, global::Tmds.DBus.Protocol.ObjectPath path) : base(service, path) {}
    public Task<global::Tmds.DBus.Protocol.ObjectPath> GetSessionAsync(string sessionId)
    {
        var writer = this.Connection.GetMessageWriter();
        // The signature argument must describe exactly the values written after the header. Here
        // that is one string. If the signature and the Write calls disagree, the message body no
        // longer matches what the header declares.
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "GetSession", signature: "s");
        writer.WriteString(sessionId);
        var message = writer.CreateMessage();
        // Passing this as the state argument, instead of capturing it, keeps the lambda free of
        // closures. The cast back to Login1Object holds because the state is always this object.
        // ReadMessage_o reads the single object path the reply carries.
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_o(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Same shape as GetSessionAsync, but the lookup key is a process id sent as uint32 (u); the
    /// reply is again one object path.
    /// </summary>
    public Task<global::Tmds.DBus.Protocol.ObjectPath> GetSessionByPIDAsync(uint pid)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "GetSessionByPID", signature: "u");
        writer.WriteUInt32(pid);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_o(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Looks up by numeric user id, also sent as u, and decodes the reply with the same object-path
    /// reader.
    /// </summary>
    public Task<global::Tmds.DBus.Protocol.ObjectPath> GetUserAsync(uint uid)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "GetUser", signature: "u");
        writer.WriteUInt32(uid);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_o(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Differs from GetUserAsync only in the member name, which makes the service treat the uint32
    /// as a process id rather than a uid.
    /// </summary>
    public Task<global::Tmds.DBus.Protocol.ObjectPath> GetUserByPIDAsync(uint pid)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "GetUserByPID", signature: "u");
        writer.WriteUInt32(pid);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_o(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Seat lookup by string id, decoded like the other single-path lookups.
    /// </summary>
    public Task<global::Tmds.DBus.Protocol.ObjectPath> GetSeatAsync(string seatId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "GetSeat", signature: "s");
        writer.WriteString(seatId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_o(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// ListSessions takes no parameters, so the header is written without a signature and no body
    /// follows. ReadMessage_arsussoz decodes an array of (string, uint32, string, string, object
    /// path) structs, one tuple per entry in the reply.
    /// </summary>
    public Task<(string, uint, string, string, global::Tmds.DBus.Protocol.ObjectPath)[]> ListSessionsAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ListSessions");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_arsussoz(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Array of (uint32, string, object path) structs, read by ReadMessage_arusoz in that field
    /// order.
    /// </summary>
    public Task<(uint, string, global::Tmds.DBus.Protocol.ObjectPath)[]> ListUsersAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ListUsers");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_arusoz(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Array of (string, object path) pairs.
    /// </summary>
    public Task<(string, global::Tmds.DBus.Protocol.ObjectPath)[]> ListSeatsAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ListSeats");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_arsoz(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Array of structs with four strings followed by two uint32 values. The tuple elements are
    /// unnamed, so callers must rely on position to tell the four strings apart.
    /// </summary>
    public Task<(string, string, string, string, uint, uint)[]> ListInhibitorsAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ListInhibitors");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_arssssuuz(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Sends the longest argument list in the file. The signature uusssssussbssa(sv) fixes the
    /// order: uid, pid, service, type, class, desktop, seat id, vtnr, tty, display, remote, remote
    /// user, remote host, then the property array. The Write calls below follow that order one for
    /// one. ReadMessage_soshusub decodes the reply into (string, object path, string, SafeHandle,
    /// uint, string, uint, bool). The SafeHandle wraps a descriptor received with the reply and
    /// belongs to the caller, who should dispose it.
    /// </summary>
    public Task<(string, global::Tmds.DBus.Protocol.ObjectPath, string, SafeHandle, uint, string, uint, bool)> CreateSessionAsync(uint uid, uint pid, string service, string type, string @class, string desktop, string seatId, uint vtnr, string tty, string display, bool remote, string remoteUser, string remoteHost, (string, VariantValue)[] properties)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CreateSession", signature: "uusssssussbssa(sv)");
        writer.WriteUInt32(uid);
        writer.WriteUInt32(pid);
        writer.WriteString(service);
        writer.WriteString(type);
        // @class only escapes the C# keyword. It goes on the wire as the fifth argument, an
        // ordinary string.
        writer.WriteString(@class);
        writer.WriteString(desktop);
        writer.WriteString(seatId);
        writer.WriteUInt32(vtnr);
        writer.WriteString(tty);
        writer.WriteString(display);
        // remote is the only boolean argument and sits between display and the two remote strings,
        // matching the b in the signature.
        writer.WriteBool(remote);
        writer.WriteString(remoteUser);
        writer.WriteString(remoteHost);
        // WriteType_arsvz writes the a(sv) array of name and variant pairs. The signature always
        // ends in a(sv), so this array is part of every call, even when it has no elements.
        WriteType_arsvz(ref writer, properties);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_soshusub(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Variant of CreateSession that identifies the process by a descriptor instead of a pid. An h
    /// replaces the second u, and a uint64 flags value (t) comes just before the property array.
    /// Reply decoding is the same as in CreateSessionAsync.
    /// </summary>
    public Task<(string, global::Tmds.DBus.Protocol.ObjectPath, string, SafeHandle, uint, string, uint, bool)> CreateSessionWithPIDFDAsync(uint uid, SafeHandle pidfd, string service, string type, string @class, string desktop, string seatId, uint vtnr, string tty, string display, bool remote, string remoteUser, string remoteHost, ulong flags, (string, VariantValue)[] properties)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CreateSessionWithPIDFD", signature: "uhsssssussbssta(sv)");
        writer.WriteUInt32(uid);
        // WriteHandle attaches pidfd to the message as a Unix file descriptor and puts its index
        // in the body. This call therefore needs a connection that can pass descriptors.
        writer.WriteHandle(pidfd);
        writer.WriteString(service);
        writer.WriteString(type);
        writer.WriteString(@class);
        writer.WriteString(desktop);
        writer.WriteString(seatId);
        writer.WriteUInt32(vtnr);
        writer.WriteString(tty);
        writer.WriteString(display);
        writer.WriteBool(remote);
        writer.WriteString(remoteUser);
        writer.WriteString(remoteHost);
        // flags sits after remoteHost and before properties; moving this call would break the
        // ta(sv) tail of the signature.
        writer.WriteUInt64(flags);
        WriteType_arsvz(ref writer, properties);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_soshusub(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Sent without a reply decoder, so the returned Task carries no value and completes when the
    /// reply arrives.
    /// </summary>
    public Task ReleaseSessionAsync(string sessionId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ReleaseSession", signature: "s");
        writer.WriteString(sessionId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Every single-string call below shares this shape; only the member name in the header
    /// changes.
    /// </summary>
    public Task ActivateSessionAsync(string sessionId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ActivateSession", signature: "s");
        writer.WriteString(sessionId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// The order is session id, then seat id, matching ss. Swapping the two arguments at a call
    /// site still produces a well-typed message, so the compiler cannot catch the mix-up.
    /// </summary>
    public Task ActivateSessionOnSeatAsync(string sessionId, string seatId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ActivateSessionOnSeat", signature: "ss");
        writer.WriteString(sessionId);
        writer.WriteString(seatId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Lock and unlock act on one session id. The plural forms below take no arguments and are sent
    /// without a signature.
    /// </summary>
    public Task LockSessionAsync(string sessionId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "LockSession", signature: "s");
        writer.WriteString(sessionId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task UnlockSessionAsync(string sessionId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "UnlockSession", signature: "s");
        writer.WriteString(sessionId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Header only, with no body, because LockSessions takes no parameters.
    /// </summary>
    public Task LockSessionsAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "LockSessions");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task UnlockSessionsAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "UnlockSessions");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// ssi orders the session id, who, and a signed 32-bit signal number. signalNumber is written
    /// with WriteInt32, so its value, negative or not, reaches the service unchanged.
    /// </summary>
    public Task KillSessionAsync(string sessionId, string who, int signalNumber)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "KillSession", signature: "ssi");
        writer.WriteString(sessionId);
        writer.WriteString(who);
        writer.WriteInt32(signalNumber);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// ui: the uid is unsigned and the signal number signed, matching the two Write calls.
    /// </summary>
    public Task KillUserAsync(uint uid, int signalNumber)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "KillUser", signature: "ui");
        writer.WriteUInt32(uid);
        writer.WriteInt32(signalNumber);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// The Terminate calls name their target by session id, uid or seat id. Each sends one argument
    /// and returns a Task with no value.
    /// </summary>
    public Task TerminateSessionAsync(string sessionId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "TerminateSession", signature: "s");
        writer.WriteString(sessionId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task TerminateUserAsync(uint uid)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "TerminateUser", signature: "u");
        writer.WriteUInt32(uid);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task TerminateSeatAsync(string seatId)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "TerminateSeat", signature: "s");
        writer.WriteString(seatId);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// ubb: two booleans follow the uid, enable first and interactive second. Both are plain bool
    /// parameters, so their order at the call site is the only guard.
    /// </summary>
    public Task SetUserLingerAsync(uint uid, bool enable, bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SetUserLinger", signature: "ubb");
        writer.WriteUInt32(uid);
        writer.WriteBool(enable);
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// ssb: seat id, sysfs path, then the interactive flag.
    /// </summary>
    public Task AttachDeviceAsync(string seatId, string sysfsPath, bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "AttachDevice", signature: "ssb");
        writer.WriteString(seatId);
        writer.WriteString(sysfsPath);
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task FlushDevicesAsync(bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "FlushDevices", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// The power actions come in pairs. One form takes an interactive boolean (b). The matching
    /// WithFlags form takes a uint64 (t). Each sends its one argument and returns a Task with no
    /// value.
    /// </summary>
    public Task PowerOffAsync(bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "PowerOff", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// flags is written as a raw uint64 and no bits are checked here, so any meaning the bits have
    /// is left to the service.
    /// </summary>
    public Task PowerOffWithFlagsAsync(ulong flags)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "PowerOffWithFlags", signature: "t");
        writer.WriteUInt64(flags);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task RebootAsync(bool interactive)
    {
        // Built exactly like PowerOffAsync except for the member name. A misspelt member string
        // would reach the service as an unknown method rather than fail at compile time.
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "Reboot", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task RebootWithFlagsAsync(ulong flags)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "RebootWithFlags", signature: "t");
        writer.WriteUInt64(flags);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task HaltAsync(bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "Halt", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task HaltWithFlagsAsync(ulong flags)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "HaltWithFlags", signature: "t");
        writer.WriteUInt64(flags);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task SuspendAsync(bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "Suspend", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task SuspendWithFlagsAsync(ulong flags)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SuspendWithFlags", signature: "t");
        writer.WriteUInt64(flags);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task HibernateAsync(bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "Hibernate", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task HibernateWithFlagsAsync(ulong flags)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "HibernateWithFlags", signature: "t");
        writer.WriteUInt64(flags);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task HybridSleepAsync(bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "HybridSleep", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task HybridSleepWithFlagsAsync(ulong flags)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "HybridSleepWithFlags", signature: "t");
        writer.WriteUInt64(flags);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task SuspendThenHibernateAsync(bool interactive)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SuspendThenHibernate", signature: "b");
        writer.WriteBool(interactive);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task SuspendThenHibernateWithFlagsAsync(ulong flags)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SuspendThenHibernateWithFlags", signature: "t");
        writer.WriteUInt64(flags);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Capability queries send no arguments and return one string through ReadMessage_s. The string
    /// is handed back unparsed, so callers compare its value themselves.
    /// </summary>
    public Task<string> CanPowerOffAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanPowerOff");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Shares the CanPowerOffAsync shape; only the member name distinguishes the Can* queries.
    /// </summary>
    public Task<string> CanRebootAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanReboot");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task<string> CanHaltAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanHalt");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task<string> CanSuspendAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanSuspend");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task<string> CanHibernateAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanHibernate");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task<string> CanHybridSleepAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanHybridSleep");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task<string> CanSuspendThenHibernateAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanSuspendThenHibernate");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// st: a type string, then a uint64 time value. The ScheduledShutdown property reports the same
    /// (string, uint64) shape back.
    /// </summary>
    public Task ScheduleShutdownAsync(string type, ulong usec)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "ScheduleShutdown", signature: "st");
        writer.WriteString(type);
        writer.WriteUInt64(usec);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Unlike the other control calls, this reply carries a value: a single boolean read by
    /// ReadMessage_b.
    /// </summary>
    public Task<bool> CancelScheduledShutdownAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CancelScheduledShutdown");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_b(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// ssss: what, who, why, mode, in that order. ReadMessage_h turns the reply's descriptor into a
    /// SafeHandle owned by the caller. logind keeps the inhibitor lock for as long as that
    /// descriptor stays open, so the handle must be kept alive while the lock is wanted and
    /// disposed to release it.
    /// </summary>
    public Task<SafeHandle> InhibitAsync(string what, string who, string why, string mode)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "Inhibit", signature: "ssss");
        writer.WriteString(what);
        writer.WriteString(who);
        writer.WriteString(why);
        writer.WriteString(mode);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_h(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// The reboot-target settings come as query and setter pairs: each Can* call returns a string,
    /// and each Set* call sends the new value and returns nothing.
    /// </summary>
    public Task<string> CanRebootParameterAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanRebootParameter");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task SetRebootParameterAsync(string parameter)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SetRebootParameter", signature: "s");
        writer.WriteString(parameter);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task<string> CanRebootToFirmwareSetupAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanRebootToFirmwareSetup");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task SetRebootToFirmwareSetupAsync(bool enable)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SetRebootToFirmwareSetup", signature: "b");
        writer.WriteBool(enable);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task<string> CanRebootToBootLoaderMenuAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanRebootToBootLoaderMenu");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// timeout travels as uint64 (t) with no conversion, so the service receives exactly the number
    /// the caller passes.
    /// </summary>
    public Task SetRebootToBootLoaderMenuAsync(ulong timeout)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SetRebootToBootLoaderMenu", signature: "t");
        writer.WriteUInt64(timeout);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    public Task<string> CanRebootToBootLoaderEntryAsync()
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "CanRebootToBootLoaderEntry");
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_s(m, (Login1Object)s!), this);
    }
    public Task SetRebootToBootLoaderEntryAsync(string bootLoaderEntry)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SetRebootToBootLoaderEntry", signature: "s");
        writer.WriteString(bootLoaderEntry);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Calls the SetWallMessage method with sb. It shares its C# name with the property setter
    /// further down, and overload resolution picks this one only when the boolean argument is
    /// supplied.
    /// </summary>
    public Task SetWallMessageAsync(string wallMessage, bool enable)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, __Interface, "SetWallMessage", signature: "sb");
        writer.WriteString(wallMessage);
        writer.WriteBool(enable);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Subscribes to the SessionNew signal for this destination, interface and path. ReadMessage_so
    /// decodes each signal body into a (string, object path) pair for the handler. The handler's
    /// Exception argument is how errors reach the subscriber, and disposing the returned
    /// IDisposable ends the subscription.
    /// </summary>
    public ValueTask<IDisposable> WatchSessionNewAsync(Action<Exception?, (string, global::Tmds.DBus.Protocol.ObjectPath)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "SessionNew", (Message m, object? s) => ReadMessage_so(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    public ValueTask<IDisposable> WatchSessionRemovedAsync(Action<Exception?, (string, global::Tmds.DBus.Protocol.ObjectPath)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "SessionRemoved", (Message m, object? s) => ReadMessage_so(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    /// <summary>
    /// User signals carry a uint32 instead of a string, so they use ReadMessage_uo for (uint,
    /// object path).
    /// </summary>
    public ValueTask<IDisposable> WatchUserNewAsync(Action<Exception?, (uint, global::Tmds.DBus.Protocol.ObjectPath)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "UserNew", (Message m, object? s) => ReadMessage_uo(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    public ValueTask<IDisposable> WatchUserRemovedAsync(Action<Exception?, (uint, global::Tmds.DBus.Protocol.ObjectPath)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "UserRemoved", (Message m, object? s) => ReadMessage_uo(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    public ValueTask<IDisposable> WatchSeatNewAsync(Action<Exception?, (string, global::Tmds.DBus.Protocol.ObjectPath)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "SeatNew", (Message m, object? s) => ReadMessage_so(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    public ValueTask<IDisposable> WatchSeatRemovedAsync(Action<Exception?, (string, global::Tmds.DBus.Protocol.ObjectPath)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "SeatRemoved", (Message m, object? s) => ReadMessage_so(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    /// <summary>
    /// The signal body is one boolean, read with the same ReadMessage_b that decodes the
    /// CancelScheduledShutdown reply.
    /// </summary>
    public ValueTask<IDisposable> WatchPrepareForShutdownAsync(Action<Exception?, bool> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "PrepareForShutdown", (Message m, object? s) => ReadMessage_b(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    /// <summary>
    /// The body is a boolean followed by an a{sv} dictionary, which ReadMessage_baesv turns into a
    /// Dictionary&lt;string, VariantValue&gt;.
    /// </summary>
    public ValueTask<IDisposable> WatchPrepareForShutdownWithMetadataAsync(Action<Exception?, (bool, Dictionary<string, VariantValue>)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "PrepareForShutdownWithMetadata", (Message m, object? s) => ReadMessage_baesv(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    public ValueTask<IDisposable> WatchPrepareForSleepAsync(Action<Exception?, bool> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchSignalAsync(Service.Destination, __Interface, Path, "PrepareForSleep", (Message m, object? s) => ReadMessage_b(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    /// <summary>
    /// Writes a property through org.freedesktop.DBus.Properties.Set. Its ssv signature means
    /// interface name, property name, then a variant. The variant is built by hand: WriteSignature
    /// emits its type and the next Write emits the value, so the two must agree, as b does with
    /// WriteBool here.
    /// </summary>
    public Task SetEnableWallMessagesAsync(bool value)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, "org.freedesktop.DBus.Properties", "Set", "ssv");
        writer.WriteString(__Interface);
        writer.WriteString("EnableWallMessages");
        writer.WriteSignature("b");
        writer.WriteBool(value);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Same Set path for the string-typed WallMessage property, with s paired with WriteString.
    /// This overload takes no boolean, which keeps it apart from the method call of the same C#
    /// name.
    /// </summary>
    public Task SetWallMessageAsync(string value)
    {
        var writer = this.Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(Service.Destination, Path, "org.freedesktop.DBus.Properties", "Set", "ssv");
        writer.WriteString(__Interface);
        writer.WriteString("WallMessage");
        writer.WriteSignature("s");
        writer.WriteString(value);
        var message = writer.CreateMessage();
        return this.Connection.CallMethodAsync(message);
    }
    /// <summary>
    /// Reads one property through Properties.Get. CreateGetPropertyMessage builds the request, and
    /// ReadMessage_v_b unwraps the variant reply as a bool. Each getter below pairs a property name
    /// with the decoder for that property's D-Bus type, so changing a property's type means
    /// changing both.
    /// </summary>
    public Task<bool> GetEnableWallMessagesAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "EnableWallMessages");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<string> GetWallMessageAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "WallMessage");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// The only getter that uses ReadMessage_v_u, since NAutoVTs is the single uint32 property.
    /// </summary>
    public Task<uint> GetNAutoVTsAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "NAutoVTs");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_u(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// ReadMessage_v_as returns the property's value as a string array.
    /// </summary>
    public Task<string[]> GetKillOnlyUsersAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "KillOnlyUsers");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_as(m, (Login1Object)s!), this);
    }
    public Task<string[]> GetKillExcludeUsersAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "KillExcludeUsers");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_as(m, (Login1Object)s!), this);
    }
    public Task<bool> GetKillUserProcessesAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "KillUserProcesses");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<string> GetRebootParameterAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "RebootParameter");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<bool> GetRebootToFirmwareSetupAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "RebootToFirmwareSetup");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Properties of type t come back as ulong through ReadMessage_v_t, unconverted.
    /// </summary>
    public Task<ulong> GetRebootToBootLoaderMenuAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "RebootToBootLoaderMenu");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<string> GetRebootToBootLoaderEntryAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "RebootToBootLoaderEntry");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string[]> GetBootLoaderEntriesAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "BootLoaderEntries");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_as(m, (Login1Object)s!), this);
    }
    public Task<bool> GetIdleHintAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "IdleHint");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetIdleSinceHintAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "IdleSinceHint");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetIdleSinceHintMonotonicAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "IdleSinceHintMonotonic");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<string> GetBlockInhibitedAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "BlockInhibited");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetDelayInhibitedAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "DelayInhibited");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetInhibitDelayMaxUSecAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "InhibitDelayMaxUSec");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetUserStopDelayUSecAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "UserStopDelayUSec");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandlePowerKeyAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandlePowerKey");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandlePowerKeyLongPressAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandlePowerKeyLongPress");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleRebootKeyAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleRebootKey");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleRebootKeyLongPressAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleRebootKeyLongPress");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleSuspendKeyAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleSuspendKey");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleSuspendKeyLongPressAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleSuspendKeyLongPress");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleHibernateKeyAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleHibernateKey");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleHibernateKeyLongPressAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleHibernateKeyLongPress");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleLidSwitchAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleLidSwitch");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleLidSwitchExternalPowerAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleLidSwitchExternalPower");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<string> GetHandleLidSwitchDockedAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HandleLidSwitchDocked");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetHoldoffTimeoutUSecAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "HoldoffTimeoutUSec");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<string> GetIdleActionAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "IdleAction");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetIdleActionUSecAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "IdleActionUSec");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<bool> GetPreparingForShutdownAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "PreparingForShutdown");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<bool> GetPreparingForSleepAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "PreparingForSleep");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// ReadMessage_v_rstz unwraps the (st) struct into the same tuple shape that ReadProperties
    /// stores for this property.
    /// </summary>
    public Task<(string, ulong)> GetScheduledShutdownAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "ScheduledShutdown");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_rstz(m, (Login1Object)s!), this);
    }
    public Task<bool> GetDockedAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "Docked");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<bool> GetLidClosedAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "LidClosed");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<bool> GetOnExternalPowerAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "OnExternalPower");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<bool> GetRemoveIPCAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "RemoveIPC");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_b(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetRuntimeDirectorySizeAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "RuntimeDirectorySize");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetRuntimeDirectoryInodesMaxAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "RuntimeDirectoryInodesMax");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetInhibitorsMaxAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "InhibitorsMax");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetNCurrentInhibitorsAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "NCurrentInhibitors");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetSessionsMaxAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "SessionsMax");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetNCurrentSessionsAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "NCurrentSessions");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    public Task<ulong> GetStopIdleSessionUSecAsync()
    {
        var message = CreateGetPropertyMessage(__Interface, "StopIdleSessionUSec");
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_v_t(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Fetches every property in one GetAll round trip and decodes it with ReadProperties, without
    /// tracking names. This takes one call where the single getters would take one call each.
    /// </summary>
    public Task<ManagerProperties> GetPropertiesAsync()
    {
        var message = CreateGetAllPropertiesMessage(__Interface);
        return this.Connection.CallMethodAsync(message, (Message m, object? s) => ReadMessage_a_dict_entry_sv(m, (Login1Object)s!), this);
    }
    /// <summary>
    /// Calls a different overload, one that takes the interface name first, so this is not
    /// recursion. Each PropertiesChanged signal for the interface is decoded by
    /// ReadMessage_PropertyChanges_a_dict_entry_sv before reaching the handler.
    /// </summary>
    public ValueTask<IDisposable> WatchPropertiesChangedAsync(Action<Exception?, PropertyChanges<ManagerProperties>> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchPropertiesChangedAsync(__Interface, (Message m, object? s) => ReadMessage_PropertyChanges_a_dict_entry_sv(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);
    /// <summary>
    /// Reply decoder for GetAll. The body is just the a{sv} dictionary, so ReadProperties starts at
    /// the beginning of the body. The Login1Object parameter is not used here.
    /// </summary>
    internal static ManagerProperties ReadMessage_a_dict_entry_sv(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return ReadProperties(ref reader);
    }
    /// <summary>
    /// Decodes a PropertiesChanged body, whose layout is the interface name, then the changed a{sv}
    /// dictionary, then the invalidated as array.
    /// </summary>
    internal static PropertyChanges<ManagerProperties> ReadMessage_PropertyChanges_a_dict_entry_sv(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        // The interface name is read and discarded so the reader reaches the changed dictionary.
        reader.ReadString();
        var changedList = new List<string>();
        // C# evaluates constructor arguments left to right. ReadProperties therefore fills
        // changedList and moves the reader past the dictionary first. ReadType_as then reads the
        // invalidated names, and changedList.ToArray() runs last, after the list is filled.
        // Reordering these arguments would read the wrong part of the body or yield an empty
        // changed list.
        return new PropertyChanges<ManagerProperties>(ReadProperties(ref reader, changedList), ReadType_as(ref reader), changedList.ToArray());
    }
    /// <summary>
    /// Reads the invalidated-properties array, keeping names that are Manager properties and
    /// dropping all others. For example, the wire array IdleHint, Foo gives an array holding only
    /// IdleHint.
    /// </summary>
    internal static string[] ReadType_as(ref Reader reader)
    {
        // The list is created only when the first element arrives, so an empty wire array
        // allocates nothing.
        List<string>? result = null;
        var arrayEnd0 = reader.ReadArrayStart(DBusType.String);
        while (reader.HasNext(arrayEnd0))
        {
            if (result is null)
            {
                result = [];
            }
            var value = reader.ReadString();
            // Every known name takes the same branch, so the switch acts as a membership test, and
            // kept names stay in wire order.
            switch (value)
            {
                case "EnableWallMessages":
                    result.Add(value);
                    break;
                case "WallMessage":
                    result.Add(value);
                    break;
                case "NAutoVTs":
                    result.Add(value);
                    break;
                case "KillOnlyUsers":
                    result.Add(value);
                    break;
                case "KillExcludeUsers":
                    result.Add(value);
                    break;
                case "KillUserProcesses":
                    result.Add(value);
                    break;
                case "RebootParameter":
                    result.Add(value);
                    break;
                case "RebootToFirmwareSetup":
                    result.Add(value);
                    break;
                case "RebootToBootLoaderMenu":
                    result.Add(value);
                    break;
                case "RebootToBootLoaderEntry":
                    result.Add(value);
                    break;
                case "BootLoaderEntries":
                    result.Add(value);
                    break;
                case "IdleHint":
                    result.Add(value);
                    break;
                case "IdleSinceHint":
                    result.Add(value);
                    break;
                case "IdleSinceHintMonotonic":
                    result.Add(value);
                    break;
                case "BlockInhibited":
                    result.Add(value);
                    break;
                case "DelayInhibited":
                    result.Add(value);
                    break;
                case "InhibitDelayMaxUSec":
                    result.Add(value);
                    break;
                case "UserStopDelayUSec":
                    result.Add(value);
                    break;
                case "HandlePowerKey":
                    result.Add(value);
                    break;
                case "HandlePowerKeyLongPress":
                    result.Add(value);
                    break;
                case "HandleRebootKey":
                    result.Add(value);
                    break;
                case "HandleRebootKeyLongPress":
                    result.Add(value);
                    break;
                case "HandleSuspendKey":
                    result.Add(value);
                    break;
                case "HandleSuspendKeyLongPress":
                    result.Add(value);
                    break;
                case "HandleHibernateKey":
                    result.Add(value);
                    break;
                case "HandleHibernateKeyLongPress":
                    result.Add(value);
                    break;
                case "HandleLidSwitch":
                    result.Add(value);
                    break;
                case "HandleLidSwitchExternalPower":
                    result.Add(value);
                    break;
                case "HandleLidSwitchDocked":
                    result.Add(value);
                    break;
                case "HoldoffTimeoutUSec":
                    result.Add(value);
                    break;
                case "IdleAction":
                    result.Add(value);
                    break;
                case "IdleActionUSec":
                    result.Add(value);
                    break;
                case "PreparingForShutdown":
                    result.Add(value);
                    break;
                case "PreparingForSleep":
                    result.Add(value);
                    break;
                case "ScheduledShutdown":
                    result.Add(value);
                    break;
                case "Docked":
                    result.Add(value);
                    break;
                case "LidClosed":
                    result.Add(value);
                    break;
                case "OnExternalPower":
                    result.Add(value);
                    break;
                case "RemoveIPC":
                    result.Add(value);
                    break;
                case "RuntimeDirectorySize":
                    result.Add(value);
                    break;
                case "RuntimeDirectoryInodesMax":
                    result.Add(value);
                    break;
                case "InhibitorsMax":
                    result.Add(value);
                    break;
                case "NCurrentInhibitors":
                    result.Add(value);
                    break;
                case "SessionsMax":
                    result.Add(value);
                    break;
                case "NCurrentSessions":
                    result.Add(value);
                    break;
                case "StopIdleSessionUSec":
                    result.Add(value);
                    break;
                // Unrecognised names are skipped, so a name this decoder does not know never
                // appears in the invalidated list.
                default:
                    break;
            }
        }
        // Returns an empty array both when the wire array was empty and result is still null, and
        // when every name was unknown and the list is empty. Callers never receive null.
        return result?.ToArray() ?? [];
    }
}
