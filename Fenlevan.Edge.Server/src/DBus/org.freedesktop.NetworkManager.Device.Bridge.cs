/*
 * Exposes the three properties of a network bridge device over a D-Bus connection; each
 * single-property getter sends a property-get request and decodes the variant reply. The whole set
 * comes from one get-all request decoded by ReadProperties, which also backs the property-change
 * watcher. For change notifications, ReadMessage_PropertyChanges reads the signal body in order
 * (interface name, changed dictionary, then invalidated names), so these readers must run in that
 * sequence on one reader.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus
{
    class Bridge : NetworkManagerObject
    {
        private const string __Interface = "org.freedesktop.NetworkManager.Device.Bridge";
        public Bridge(NetworkManagerService service, ObjectPath path) : base(service, path)
        {}

        public Task<string> GetHwAddressAsync()
            => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "HwAddress"), (m, o) => ReadMessage_v_s(m, (NetworkManagerObject)o), this);
        public Task<bool> GetCarrierAsync()
            => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Carrier"), (m, o) => ReadMessage_v_b(m, (NetworkManagerObject)o), this);
        public Task<ObjectPath[]> GetSlavesAsync()
            => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Slaves"), (m, o) => ReadMessage_v_ao(m, (NetworkManagerObject)o), this);
        public Task<BridgeProperties> GetPropertiesAsync()
            => Connection.CallMethodAsync(CreateGetAllPropertiesMessage(__Interface), (m, s) => ReadMessage(m, (NetworkManagerObject)s), this);
        public ValueTask<IDisposable> WatchPropertiesChangedAsync(Action<Exception?, PropertyChanges<BridgeProperties>> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
            => WatchPropertiesChangedAsync(__Interface, (m, s) => ReadMessage_PropertyChanges(m, (NetworkManagerObject)s), handler, emitOnCapturedContext, flags);
        /// <summary>
        /// Walks an array of name/variant entries and fills only the fields whose key it
        /// recognises. When changedList is given, each recognised name is appended to it, so
        /// callers can tell values that were sent from defaults. For unknown keys, ReadVariantValue
        /// skips the value so the reader stays positioned on the next entry.
        /// </summary>
        static BridgeProperties ReadProperties(ref Reader reader, List<string>? changedList = null)
        {
            var props = new BridgeProperties();
            var headers = reader.ReadArrayStart(DBusType.Struct);
            while(reader.HasNext(headers))
            {
                var key = reader.ReadString();
                switch (key)
                {
                    case "HwAddress":
                        // Consumes the variant's signature ahead of its value, so the string read
                        // that follows lands on the payload.
                        reader.ReadSignature("s"u8);
                        props.HwAddress = reader.ReadString();
                        changedList?.Add("HwAddress");
                        break;
                    case "Carrier":
                        reader.ReadSignature("b"u8);
                        props.Carrier = reader.ReadBool();
                        changedList?.Add("Carrier");
                        break;
                    case "Slaves":
                        reader.ReadSignature("ao"u8);
                        props.Slaves = reader.ReadArrayOfObjectPath();
                        changedList?.Add("Slaves");
                        break;
                    default:
                        reader.ReadVariantValue();
                        break;
                }
            }
            return props;
        }

        internal static BridgeProperties ReadMessage(Message message, NetworkManagerObject _)
        {
            var reader = message.GetBodyReader();
            return ReadProperties(ref reader);
        }

        internal static PropertyChanges<BridgeProperties> ReadMessage_PropertyChanges(Message message, NetworkManagerObject _)
        {
            var reader = message.GetBodyReader();
            // Skips the interface name at the head of the signal body, leaving the reader on the
            // changed-properties dictionary.
            reader.ReadString();
            var changedList = new List<string>();
            // Argument order matters: ReadProperties must finish before ReadInvalidated, since
            // both advance the same reader.
            return new PropertyChanges<BridgeProperties>(ReadProperties(ref reader, changedList), ReadInvalidated(ref reader), changedList.ToArray());
        }

        internal static string[] ReadInvalidated(ref Reader reader)
        {
            // Only the three known names are kept and other names are dropped. The list is created
            // on the first entry, so an empty incoming array returns Array.Empty without
            // allocating.
            List<string>? invalidatedList = null;
            var headers = reader.ReadArrayStart(DBusType.String);
            while(reader.HasNext(headers))
            {
                invalidatedList ??= new List<string>();
                var key = reader.ReadString();
                switch (key)
                {
                    case "HwAddress":
                        invalidatedList.Add("HwAddress");
                        break;
                    case "Carrier":
                        invalidatedList.Add("Carrier");
                        break;
                    case "Slaves":
                        invalidatedList.Add("Slaves");
                        break;
                }
            }
            return invalidatedList?.ToArray() ?? Array.Empty<string>();
        }
    }
}
