/*
 * Exposes the org.freedesktop.NetworkManager.Device.Generic interface of one D-Bus object, using
 * the connection and message helpers inherited from NetworkManagerObject. Each getter sends one
 * method call and decodes the reply with a static reader. The change watcher hands the base
 * watcher a decoder for change messages. Every decoder goes through ReadProperties, which knows
 * only the HwAddress and TypeDescription keys, so adding a property means adding a case there and
 * in ReadArray_s.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus
{
    class Generic : NetworkManagerObject
    {
        private const string __Interface = "org.freedesktop.NetworkManager.Device.Generic";
        public Generic(NetworkManagerService service, ObjectPath path) : base(service, path)
        {
        }

        /// <summary>
        /// The object is passed as the state argument and cast back inside the lambda, so the
        /// lambda captures nothing.
        /// </summary>
        public Task<string> GetHwAddressAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "HwAddress"), (m, s) => ReadMessage_v_s(m, (NetworkManagerObject)s), this);

        public Task<string> GetTypeDescriptionAsync() => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "TypeDescription"), (m, s) => ReadMessage_v_s(m, (NetworkManagerObject)s), this);

        /// <summary>
        /// Fetches both known properties in one round trip; any other keys in the reply are skipped
        /// by ReadProperties.
        /// </summary>
        public Task<GenericProperties> GetPropertiesAsync() => Connection.CallMethodAsync(CreateGetAllPropertiesMessage(__Interface), (m, s) => ReadMessage_a_dict_sv_as(m, (NetworkManagerObject)s), this);

        public ValueTask<IDisposable> WatchPropertiesChangedAsync(
            Action<Exception?, PropertyChanges<GenericProperties>> handler,
            bool emitOnCapturedContext = true,
            ObserverFlags flags = ObserverFlags.None) =>
                WatchPropertiesChangedAsync<GenericProperties>(
                    __Interface,
                    (m, s) => ReadMessage_sa_dict_sv_as(m, (NetworkManagerObject)s),
                    handler,
                    emitOnCapturedContext,
                    flags);
        /// <summary>
        /// Walks an a{sv} array entry by entry. For unknown keys, ReadVariantValue consumes the
        /// value so the reader stays aligned on the next entry. Example: {HwAddress:"x",
        /// Carrier:true} sets HwAddress, skips Carrier, and adds only "HwAddress" to changedList.
        /// </summary>
        private static GenericProperties ReadProperties(ref Reader reader, List<string>? changedList = null)
        {
            GenericProperties props = new GenericProperties();
            ArrayEnd arrayEnd = reader.ReadArrayStart(DBusType.Struct);
            while (reader.HasNext(arrayEnd))
            {
                string key = reader.ReadString();
                switch (key)
                {
                    case "HwAddress":
                        // Consumes the variant's signature, which for known keys is expected to be
                        // a string.
                        reader.ReadSignature("s"u8);
                        props.HwAddress = reader.ReadString();
                        if (changedList != null)
                            changedList.Add(key);
                        break;
                    case "TypeDescription":
                        reader.ReadSignature("s"u8);
                        props.TypeDescription = reader.ReadString();
                        if (changedList != null)
                            changedList.Add(key);
                        break;
                    default:
                        reader.ReadVariantValue();
                        break;
                }
            }
            return props;
        }
        internal static GenericProperties ReadMessage_a_dict_sv_as(Message message, NetworkManagerObject _)
        {
            Reader reader = message.GetBodyReader();
            return ReadProperties(ref reader);
        }

        internal static PropertyChanges<GenericProperties> ReadMessage_sa_dict_sv_as(Message message, NetworkManagerObject _)
        {
            Reader reader = message.GetBodyReader();
            // Skips the leading interface-name string of the sa{sv}as body.
            reader.ReadString();
            List<string> changedList = new List<string>();
            // Body fields are read in order, so ReadProperties must run before ReadArray_s
            // consumes the trailing string array.
            return new PropertyChanges<GenericProperties>(ReadProperties(ref reader, changedList), ReadArray_s(ref reader), changedList.ToArray());
        }

        /// <summary>
        /// Keeps only known property names. Example: ["HwAddress","Foo"] gives ["HwAddress"]; an
        /// empty array gives Array.Empty.
        /// </summary>
        internal static string[] ReadArray_s(ref Reader reader)
        {
            List<string>? values = null;
            ArrayEnd arrayEnd = reader.ReadArrayStart(DBusType.String);
            while (reader.HasNext(arrayEnd))
            {
                if (values == null)
                { values = new List<string>(); }
                var value = reader.ReadString();
                switch (value)
                {
                    case "HwAddress":
                        values.Add("HwAddress");
                        break;
                    case "TypeDescription":
                        values.Add("TypeDescription");
                        break;
                }
            }
            return values?.ToArray() ?? Array.Empty<string>();
        }
    }
}
