/*
 * Gives the server typed async access to one login1 session object over D-Bus, using Tmds.DBus.
 * Every method call goes through a private Create*Message builder. The builder writes a header
 * addressed to the service destination, this object's path and the session interface, then the
 * arguments in signature order, and hands the buffer to the shared connection. Property getters
 * and GetPropertiesAsync send property requests and decode the variant replies with static
 * readers. Signal watchers register decoding callbacks instead. ReadProperties and
 * ReadPropertyList turn property dictionaries and invalidated-name arrays into SessionProperties
 * values and name lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Tmds.DBus.Protocol;
namespace Fenlevan.Edge.Server.DBus.Login
{
    /// <summary>
    /// Proxy for a single session object. It keeps no fields of its own beyond the constant
    /// interface name, so every call builds a fresh message from the base's Connection,
    /// Service.Destination and Path.
    /// </summary>
    internal class Session : Login1Object
    {
        /// <summary>
        /// Interface name used by every method header, property request, signal match and
        /// PropertiesChanged subscription in this class, so changing it redirects all of them at
        /// once.
        /// </summary>
        private const string __Interface = "org.freedesktop.login1.Session";

        /// <summary>
        /// Only forwards the service and object path to the base. Nothing is checked here, so a
        /// wrong path shows up only when a call reaches the bus.
        /// </summary>
        public Session(Login1Service service, ObjectPath path) : base(service, path)
        {}
        /// <summary>
        /// Like every task-returning call without a result below, the task completes when the reply
        /// arrives, and an error reply from the bus surfaces through the awaited task rather than
        /// from this method.
        /// </summary>
        public Task TerminateAsync()
        {
            return this.Connection.CallMethodAsync(CreateTerminateMessage());
        }

        public Task ActivateAsync()
        {
            return this.Connection.CallMethodAsync(CreateActivateMessage());
        }

        public Task LockAsync()
        {
            return this.Connection.CallMethodAsync(CreateLockMessage());
        }

        public Task UnlockAsync()
        {
            return this.Connection.CallMethodAsync(CreateUnlockMessage());
        }

        /// <summary>
        /// The flag goes out as one D-Bus boolean under signature "b"; the stored value can be read
        /// back later with GetIdleHintAsync.
        /// </summary>
        public Task SetIdleHintAsync(bool idle)
        {
            return this.Connection.CallMethodAsync(CreateSetIdleHintMessage(idle));
        }

        public Task SetLockedHintAsync(bool locked)
        {
            return this.Connection.CallMethodAsync(CreateSetLockedHintMessage(locked));
        }

        /// <summary>
        /// The target string and the signal number travel in that order under "si", so callers pass
        /// them exactly as they should appear on the wire.
        /// </summary>
        public Task KillAsync(string who, int signalNumber)
        {
            return this.Connection.CallMethodAsync(CreateKillMessage(who, signalNumber));
        }

        /// <summary>
        /// The single bool argument is written as the whole "b" body; no reply value is decoded,
        /// only completion or failure.
        /// </summary>
        public Task TakeControlAsync(bool force)
        {
            return this.Connection.CallMethodAsync(CreateTakeControlMessage(force));
        }

        public Task ReleaseControlAsync()
        {
            return this.Connection.CallMethodAsync(CreateReleaseControlMessage());
        }

        public Task SetTypeAsync(string type)
        {
            return this.Connection.CallMethodAsync(CreateSetTypeMessage(type));
        }

        public Task SetDisplayAsync(string display)
        {
            return this.Connection.CallMethodAsync(CreateSetDisplayMessage(display));
        }

        /// <summary>
        /// The handle is sent as a Unix file descriptor ("h"), so it travels beside the message
        /// rather than as inline bytes; the caller still holds its own SafeHandle afterwards.
        /// </summary>
        public Task SetTTYAsync(SafeHandle ttyFd)
        {
            return this.Connection.CallMethodAsync(CreateSetTTYMessage(ttyFd));
        }

        /// <summary>
        /// Device numbers go out as two unsigned 32-bit values, major first, under "uu".
        /// </summary>
        public Task<(SafeHandle fd, bool inactive)> TakeDeviceAsync(uint major, uint minor)
        {
            // Unlike the other calls, this one decodes a reply: ReadMessage_hb turns the body into
            // the descriptor and inactive flag tuple. Passing this as state and casting it back
            // keeps the lambda free of captured variables.
            return this.Connection.CallMethodAsync(CreateTakeDeviceMessage(major, minor), (Message m, object? s) => ReadMessage_hb(m, (Session)s!), this);
        }

        /// <summary>
        /// Takes the same major, minor pair that TakeDeviceAsync used, written in the same order so
        /// the two calls address the same device.
        /// </summary>
        public Task ReleaseDeviceAsync(uint major, uint minor)
        {
            return this.Connection.CallMethodAsync(CreateReleaseDeviceMessage(major, minor));
        }

        /// <summary>
        /// Accepts the major and minor numbers in the shape that WatchPauseDeviceAsync delivers, so
        /// a handler can pass them straight through.
        /// </summary>
        public Task PauseDeviceCompleteAsync(uint major, uint minor)
        {
            return this.Connection.CallMethodAsync(CreatePauseDeviceCompleteMessage(major, minor));
        }

        /// <summary>
        /// Written as "ssu": subsystem, then name, then the brightness value. Swapping the two
        /// strings would still match the signature, so argument order is the caller's
        /// responsibility.
        /// </summary>
        public Task SetBrightnessAsync(string subsystem, string name, uint brightness)
        {
            return this.Connection.CallMethodAsync(CreateSetBrightnessMessage(subsystem, name, brightness));
        }

        /// <summary>
        /// Matches signals by sender, interface, this object's path and member "PauseDevice". Each
        /// body is decoded into (major, minor, type) before the handler runs, and disposing the
        /// returned object ends the subscription.
        /// </summary>
        public ValueTask<IDisposable> WatchPauseDeviceAsync(Action<Exception?, (uint major, uint minor, string type)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
         => this.WatchSignalAsync(Service.Destination, __Interface, Path, "PauseDevice", (Message m, object? s) => ReadMessage_uus(m, (Session)s!), handler, emitOnCapturedContext, flags);
        /// <summary>
        /// Same matching as the PauseDevice watcher, but the body decodes to a tuple holding a
        /// descriptor instead of a type string.
        /// </summary>
        public ValueTask<IDisposable> WatchResumeDeviceAsync(Action<Exception?, (uint major, uint minor, SafeHandle fd)> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
         => this.WatchSignalAsync(Service.Destination, __Interface, Path, "ResumeDevice", (Message m, object? s) => ReadMessage_uuh(m, (Session)s!), handler, emitOnCapturedContext, flags);
        /// <summary>
        /// Lock carries no body, so no reader is passed and the handler receives only the exception
        /// slot.
        /// </summary>
        public ValueTask<IDisposable> WatchLockAsync(Action<Exception?> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
         => this.WatchSignalAsync(Service.Destination, __Interface, Path, "Lock", handler, emitOnCapturedContext, flags);
        /// <summary>
        /// Mirrors WatchLockAsync for the "Unlock" member, with the same empty-body handling.
        /// </summary>
        public ValueTask<IDisposable> WatchUnlockAsync(Action<Exception?> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
         => this.WatchSignalAsync(Service.Destination, __Interface, Path, "Unlock", handler, emitOnCapturedContext, flags);
        /// <summary>
        /// Each getter below requests one named property of this interface and decodes the variant
        /// reply with the reader matching its C# type. That type must match the property's wire
        /// type, e.g. string for "s" and ulong for "t".
        /// </summary>
        public Task<string> GetIdAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Id"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        /// <summary>
        /// User comes back as a (uint, ObjectPath) pair, the same "(uo)" shape ReadProperties
        /// decodes through ReadType_ruoz.
        /// </summary>
        public Task<(uint uid, ObjectPath path)> GetUserAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "User"), (Message m, object? s) => ReadMessage_v_ruoz(m, (Session)s!), this);
        public Task<string> GetNameAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Name"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        /// <summary>
        /// Both timestamp getters return the raw unsigned 64-bit value; no conversion to DateTime
        /// or TimeSpan happens here.
        /// </summary>
        public Task<ulong> GetTimestampAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Timestamp"), (Message m, object? s) => ReadMessage_v_t(m, (Session)s!), this);
        public Task<ulong> GetTimestampMonotonicAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "TimestampMonotonic"), (Message m, object? s) => ReadMessage_v_t(m, (Session)s!), this);
        public Task<uint> GetVTNrAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "VTNr"), (Message m, object? s) => ReadMessage_v_u(m, (Session)s!), this);
        /// <summary>
        /// Seat is a (string, ObjectPath) pair, matching the "(so)" case in ReadProperties.
        /// </summary>
        public Task<(string id, ObjectPath path)> GetSeatAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Seat"), (Message m, object? s) => ReadMessage_v_rsoz(m, (Session)s!), this);
        public Task<string> GetTTYAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "TTY"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<string> GetDisplayAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Display"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<bool> GetRemoteAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Remote"), (Message m, object? s) => ReadMessage_v_b(m, (Session)s!), this);
        public Task<string> GetRemoteHostAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "RemoteHost"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<string> GetRemoteUserAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "RemoteUser"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<string> GetServiceAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Service"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<string> GetDesktopAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Desktop"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<string> GetScopeAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Scope"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        /// <summary>
        /// Leader and Audit are read as unsigned 32-bit numbers, the same width ReadProperties uses
        /// for them.
        /// </summary>
        public Task<uint> GetLeaderAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Leader"), (Message m, object? s) => ReadMessage_v_u(m, (Session)s!), this);
        public Task<uint> GetAuditAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Audit"), (Message m, object? s) => ReadMessage_v_u(m, (Session)s!), this);
        public Task<string> GetTypeAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Type"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<string> GetClassAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Class"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<bool> GetActiveAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Active"), (Message m, object? s) => ReadMessage_v_b(m, (Session)s!), this);
        public Task<string> GetStateAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "State"), (Message m, object? s) => ReadMessage_v_s(m, (Session)s!), this);
        public Task<bool> GetIdleHintAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "IdleHint"), (Message m, object? s) => ReadMessage_v_b(m, (Session)s!), this);
        /// <summary>
        /// Both idle-since getters return raw 64-bit values, like the timestamp pair above.
        /// </summary>
        public Task<ulong> GetIdleSinceHintAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "IdleSinceHint"), (Message m, object? s) => ReadMessage_v_t(m, (Session)s!), this);
        public Task<ulong> GetIdleSinceHintMonotonicAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "IdleSinceHintMonotonic"), (Message m, object? s) => ReadMessage_v_t(m, (Session)s!), this);
        public Task<bool> GetLockedHintAsync()
         => this.Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "LockedHint"), (Message m, object? s) => ReadMessage_v_b(m, (Session)s!), this);
        /// <summary>
        /// Fetches all properties in one round trip. ReadProperties runs without a change list, and
        /// any property missing from the reply keeps whatever a new SessionProperties holds
        /// initially.
        /// </summary>
        public Task<SessionProperties> GetPropertiesAsync()
         => this.Connection.CallMethodAsync(CreateGetAllPropertiesMessage(__Interface), (Message m, object? s) => ReadMessage_DICTIONARY_SV_SESSIONPROPERTIES(m, (Session)s!), this);
        /// <summary>
        /// The handler receives a PropertyChanges value that combines the new values, the
        /// invalidated names and the names that actually arrived with values.
        /// </summary>
        public ValueTask<IDisposable> WatchPropertiesChangedAsync(Action<Exception?, PropertyChanges<SessionProperties>> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        {
            // The subscription is scoped to this interface, and every notification is decoded by
            // ReadMessage_PROPERTIES_SESSIONPROPERTIES.
            return this.WatchPropertiesChangedAsync(__Interface, (Message m, object? s) => ReadMessage_PROPERTIES_SESSIONPROPERTIES(m, (Session)s!), handler, emitOnCapturedContext, flags);
        }

        /// <summary>
        /// Walks a string-to-variant dictionary and copies each known property into one
        /// SessionProperties. When changedList is supplied, each decoded name is appended in wire
        /// order. Example: entries {"Active": true, "VTNr": 2} set Active and VTNr and add
        /// ["Active", "VTNr"]; all other fields stay at their defaults. A repeated key overwrites
        /// the earlier value and is listed twice.
        /// </summary>
        private static SessionProperties ReadProperties(ref Reader reader, List<string>? changedList = null)
        {
            var val = new SessionProperties();
            // Dictionary entries use struct alignment on the D-Bus wire, so the array is opened as
            // Struct; HasNext stops once the reader passes the array's end.
            var dict = reader.ReadArrayStart(DBusType.Struct);
            while (reader.HasNext(dict))
            {
                // Every entry is a name followed by a variant, so the name must be consumed before
                // a case can read the value.
                var key = reader.ReadString();
                switch (key)
                {
                    case "Id":
                    {
                        // A variant carries its own type signature ahead of the value. Each case
                        // reads that signature first, with the expected signature fixed per
                        // property, and only then reads the value.
                        reader.ReadSignature("s"u8);
                        val.Id = reader.ReadString();
                        // Recorded only after a successful read, so a partly decoded entry never
                        // appears in the change list.
                        changedList?.Add("Id");
                        break;
                    }
                    case "User":
                    {
                        // Struct-typed properties delegate the value to a helper after reading the
                        // "(uo)" signature; the same pattern applies to Seat's "(so)".
                        reader.ReadSignature("(uo)"u8);
                        val.User = ReadType_ruoz(ref reader);
                        changedList?.Add("User");
                        break;
                    }
                    case "Name":
                    {
                        reader.ReadSignature("s"u8);
                        val.Name = reader.ReadString();
                        changedList?.Add("Name");
                        break;
                    }
                    case "Timestamp":
                    {
                        reader.ReadSignature("t"u8);
                        // "t" values are unsigned 64-bit, so they are read with ReadUInt64 to keep
                        // the full range.
                        val.Timestamp = reader.ReadUInt64();
                        changedList?.Add("Timestamp");
                        break;
                    }
                    case "TimestampMonotonic":
                    {
                        reader.ReadSignature("t"u8);
                        val.TimestampMonotonic = reader.ReadUInt64();
                        changedList?.Add("TimestampMonotonic");
                        break;
                    }
                    case "VTNr":
                    {
                        reader.ReadSignature("u"u8);
                        // "u" is unsigned 32-bit; reading it with a different width would shift
                        // every later entry.
                        val.VTNr = reader.ReadUInt32();
                        changedList?.Add("VTNr");
                        break;
                    }
                    case "Seat":
                    {
                        reader.ReadSignature("(so)"u8);
                        val.Seat = ReadType_rsoz(ref reader);
                        changedList?.Add("Seat");
                        break;
                    }
                    case "TTY":
                    {
                        reader.ReadSignature("s"u8);
                        val.TTY = reader.ReadString();
                        changedList?.Add("TTY");
                        break;
                    }
                    case "Display":
                    {
                        reader.ReadSignature("s"u8);
                        val.Display = reader.ReadString();
                        changedList?.Add("Display");
                        break;
                    }
                    case "Remote":
                    {
                        reader.ReadSignature("b"u8);
                        // Boolean properties use "b" and ReadBool, the same encoding the
                        // SetIdleHint and SetLockedHint calls write.
                        val.Remote = reader.ReadBool();
                        changedList?.Add("Remote");
                        break;
                    }
                    case "RemoteHost":
                    {
                        reader.ReadSignature("s"u8);
                        val.RemoteHost = reader.ReadString();
                        changedList?.Add("RemoteHost");
                        break;
                    }
                    case "RemoteUser":
                    {
                        reader.ReadSignature("s"u8);
                        val.RemoteUser = reader.ReadString();
                        changedList?.Add("RemoteUser");
                        break;
                    }
                    case "Service":
                    {
                        reader.ReadSignature("s"u8);
                        val.Service = reader.ReadString();
                        changedList?.Add("Service");
                        break;
                    }
                    case "Desktop":
                    {
                        reader.ReadSignature("s"u8);
                        val.Desktop = reader.ReadString();
                        changedList?.Add("Desktop");
                        break;
                    }
                    case "Scope":
                    {
                        reader.ReadSignature("s"u8);
                        val.Scope = reader.ReadString();
                        changedList?.Add("Scope");
                        break;
                    }
                    case "Leader":
                    {
                        reader.ReadSignature("u"u8);
                        val.Leader = reader.ReadUInt32();
                        changedList?.Add("Leader");
                        break;
                    }
                    case "Audit":
                    {
                        reader.ReadSignature("u"u8);
                        val.Audit = reader.ReadUInt32();
                        changedList?.Add("Audit");
                        break;
                    }
                    case "Type":
                    {
                        reader.ReadSignature("s"u8);
                        val.Type = reader.ReadString();
                        changedList?.Add("Type");
                        break;
                    }
                    case "Class":
                    {
                        reader.ReadSignature("s"u8);
                        val.Class = reader.ReadString();
                        changedList?.Add("Class");
                        break;
                    }
                    case "Active":
                    {
                        reader.ReadSignature("b"u8);
                        val.Active = reader.ReadBool();
                        changedList?.Add("Active");
                        break;
                    }
                    case "State":
                    {
                        reader.ReadSignature("s"u8);
                        val.State = reader.ReadString();
                        changedList?.Add("State");
                        break;
                    }
                    case "IdleHint":
                    {
                        reader.ReadSignature("b"u8);
                        val.IdleHint = reader.ReadBool();
                        changedList?.Add("IdleHint");
                        break;
                    }
                    case "IdleSinceHint":
                    {
                        reader.ReadSignature("t"u8);
                        val.IdleSinceHint = reader.ReadUInt64();
                        changedList?.Add("IdleSinceHint");
                        break;
                    }
                    case "IdleSinceHintMonotonic":
                    {
                        reader.ReadSignature("t"u8);
                        val.IdleSinceHintMonotonic = reader.ReadUInt64();
                        changedList?.Add("IdleSinceHintMonotonic");
                        break;
                    }
                    case "LockedHint":
                    {
                        reader.ReadSignature("b"u8);
                        val.LockedHint = reader.ReadBool();
                        changedList?.Add("LockedHint");
                        break;
                    }
                    // Names not listed above still have their variant consumed. Without this, the
                    // next ReadString would start inside the skipped value and the rest of the
                    // dictionary would be misread.
                    default:
                    {
                        reader.ReadVariantValue();
                        break;
                    }
                }
            }
            // Returned even when the dictionary was empty; in that case nothing was assigned and
            // the change list stays empty.
            return val;
        }

        /// <summary>
        /// Builders without arguments leave the signature at default, which gives an empty body.
        /// Flags also stay default, so CallMethodAsync waits for the reply.
        /// </summary>
        private MessageBuffer CreateTerminateMessage()
        {
            // Each builder takes a new writer from the connection and turns it into a standalone
            // buffer with CreateMessage, so no writer state is shared between calls.
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "Terminate",
                signature: default,
                flags: default);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateActivateMessage()
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "Activate",
                signature: default,
                flags: default);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateLockMessage()
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "Lock",
                signature: default,
                flags: default);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateUnlockMessage()
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "Unlock",
                signature: default,
                flags: default);
            return writer.CreateMessage();
        }

        /// <summary>
        /// The header's signature string must describe exactly the values written after it. Here
        /// "b" matches the single WriteBool that follows.
        /// </summary>
        private MessageBuffer CreateSetIdleHintMessage(bool idle)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "SetIdleHint",
                signature: "b",
                flags: default);
            // Body arguments go in after the header is complete; writing them first would put them
            // ahead of the header fields.
            writer.WriteBool(idle);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateSetLockedHintMessage(bool locked)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "SetLockedHint",
                signature: "b",
                flags: default);
            writer.WriteBool(locked);
            return writer.CreateMessage();
        }

        /// <summary>
        /// Two arguments in "si" order: the string first, then a signed 32-bit integer.
        /// </summary>
        private MessageBuffer CreateKillMessage(string who, int signalNumber)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "Kill",
                signature: "si",
                flags: default);
            // Write order must follow the signature characters one by one: 's' takes the first
            // write and 'i' the second.
            writer.WriteString(who);
            writer.WriteInt32(signalNumber);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateTakeControlMessage(bool force)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "TakeControl",
                signature: "b",
                flags: default);
            writer.WriteBool(force);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateReleaseControlMessage()
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "ReleaseControl",
                signature: default,
                flags: default);
            return writer.CreateMessage();
        }

        /// <summary>
        /// SetType and SetDisplay share this one-string shape, each writing a single "s" argument.
        /// </summary>
        private MessageBuffer CreateSetTypeMessage(string type)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "SetType",
                signature: "s",
                flags: default);
            writer.WriteString(type);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateSetDisplayMessage(string display)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "SetDisplay",
                signature: "s",
                flags: default);
            writer.WriteString(display);
            return writer.CreateMessage();
        }

        /// <summary>
        /// Signature "h" marks the body value as a descriptor index, not an integer. The value is
        /// written through WriteHandle, never as a plain number.
        /// </summary>
        private MessageBuffer CreateSetTTYMessage(SafeHandle ttyFd)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "SetTTY",
                signature: "h",
                flags: default);
            // The handle is passed straight to the writer; this builder neither duplicates nor
            // disposes it.
            writer.WriteHandle(ttyFd);
            return writer.CreateMessage();
        }

        /// <summary>
        /// TakeDevice, ReleaseDevice and PauseDeviceComplete share this "uu" layout, with major
        /// written before minor.
        /// </summary>
        private MessageBuffer CreateTakeDeviceMessage(uint major, uint minor)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "TakeDevice",
                signature: "uu",
                flags: default);
            writer.WriteUInt32(major);
            writer.WriteUInt32(minor);
            return writer.CreateMessage();
        }

        private MessageBuffer CreateReleaseDeviceMessage(uint major, uint minor)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "ReleaseDevice",
                signature: "uu",
                flags: default);
            writer.WriteUInt32(major);
            writer.WriteUInt32(minor);
            return writer.CreateMessage();
        }

        private MessageBuffer CreatePauseDeviceCompleteMessage(uint major, uint minor)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "PauseDeviceComplete",
                signature: "uu",
                flags: default);
            writer.WriteUInt32(major);
            writer.WriteUInt32(minor);
            return writer.CreateMessage();
        }

        /// <summary>
        /// Three arguments under "ssu": two strings followed by an unsigned 32-bit level.
        /// </summary>
        private MessageBuffer CreateSetBrightnessMessage(string subsystem, string name, uint brightness)
        {
            var writer = this.Connection.GetMessageWriter();
            writer.WriteMethodCallHeader(
                destination: Service.Destination,
                path: Path,
                @interface: __Interface,
                member: "SetBrightness",
                signature: "ssu",
                flags: default);
            // The write sequence string, string, uint mirrors "ssu" position by position.
            writer.WriteString(subsystem);
            writer.WriteString(name);
            writer.WriteUInt32(brightness);
            return writer.CreateMessage();
        }

        /// <summary>
        /// Reply reader for GetPropertiesAsync. The body is the property dictionary itself, so the
        /// reader starts at the dictionary. The Session argument only satisfies the callback shape
        /// and is not used.
        /// </summary>
        internal static SessionProperties ReadMessage_DICTIONARY_SV_SESSIONPROPERTIES(Message message, Session _)
        {
            var reader = message.GetBodyReader();
            return ReadProperties(ref reader);
        }

        /// <summary>
        /// Decodes a PropertiesChanged body laid out as interface name, changed dictionary and
        /// invalidated names. Example: ("…Session", {"IdleHint": true}, ["State"]) yields IdleHint
        /// set, changed names ["IdleHint"] and invalidated ["State"].
        /// </summary>
        internal static PropertyChanges<SessionProperties> ReadMessage_PROPERTIES_SESSIONPROPERTIES(Message message, Session _)
        {
            // The reader is sequential, so the three body parts have to be consumed in wire order.
            var reader = message.GetBodyReader();
            reader.ReadString(); // currently, have no use for the interface name
            var changedList = new List<string>();
            // C# evaluates arguments left to right. ReadProperties therefore consumes the
            // dictionary and fills changedList before ReadPropertyList reads the name array, and
            // before changedList.ToArray() runs.
            return new PropertyChanges<SessionProperties>(ReadProperties(ref reader, changedList), ReadPropertyList(ref reader), changedList.ToArray());
        }

        /// <summary>
        /// Reads an array of property names and keeps only those this interface knows; unknown
        /// names are dropped. Example: ["State", "Foo", "State"] returns ["State", "State"],
        /// because duplicates are kept.
        /// </summary>
        internal static string[] ReadPropertyList(ref Reader reader)
        {
            List<string>? list = null;
            // Opened as a string array, so HasNext ends the loop exactly at the array boundary.
            var dict = reader.ReadArrayStart(DBusType.String);
            while (reader.HasNext(dict))
            {
                // Created lazily, on the first element only, so an empty array allocates no list.
                list ??= new List<string>();
                var key = reader.ReadString();
                switch (key)
                {
                    case "Id":
                        // The stored value is the case literal rather than the string read from
                        // the wire.
                        list.Add("Id");
                        break;
                    case "User":
                        list.Add("User");
                        break;
                    case "Name":
                        list.Add("Name");
                        break;
                    case "Timestamp":
                        list.Add("Timestamp");
                        break;
                    case "TimestampMonotonic":
                        list.Add("TimestampMonotonic");
                        break;
                    case "VTNr":
                        list.Add("VTNr");
                        break;
                    case "Seat":
                        list.Add("Seat");
                        break;
                    case "TTY":
                        list.Add("TTY");
                        break;
                    case "Display":
                        list.Add("Display");
                        break;
                    case "Remote":
                        list.Add("Remote");
                        break;
                    case "RemoteHost":
                        list.Add("RemoteHost");
                        break;
                    case "RemoteUser":
                        list.Add("RemoteUser");
                        break;
                    case "Service":
                        list.Add("Service");
                        break;
                    case "Desktop":
                        list.Add("Desktop");
                        break;
                    case "Scope":
                        list.Add("Scope");
                        break;
                    case "Leader":
                        list.Add("Leader");
                        break;
                    case "Audit":
                        list.Add("Audit");
                        break;
                    case "Type":
                        list.Add("Type");
                        break;
                    case "Class":
                        list.Add("Class");
                        break;
                    case "Active":
                        list.Add("Active");
                        break;
                    case "State":
                        list.Add("State");
                        break;
                    case "IdleHint":
                        list.Add("IdleHint");
                        break;
                    case "IdleSinceHint":
                        list.Add("IdleSinceHint");
                        break;
                    case "IdleSinceHintMonotonic":
                        list.Add("IdleSinceHintMonotonic");
                        break;
                    case "LockedHint":
                        list.Add("LockedHint");
                        break;
                    // Unrecognised names fall through here and are skipped; their string was
                    // already consumed by ReadString, so reading stays aligned.
                    default:
                        break;
                }
            }
            // With no elements the list is never created, and the shared empty array is returned
            // instead of null.
            return list?.ToArray() ?? Array.Empty<string>();
        }
    }
}
