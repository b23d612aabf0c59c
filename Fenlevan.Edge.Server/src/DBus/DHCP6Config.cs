/*
 * Wraps the NetworkManager DHCP6Config D-Bus interface. It issues property Get and GetAll calls
 * and subscribes to PropertiesChanged signals on the object's connection, then decodes each reply
 * body with the static readers below. ReadProperties walks the property dictionary, keeping only
 * Options. The signal reader reuses ReadProperties to collect changed names, then reads the
 * invalidated list that follows in the signal body.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus
{
    // Class for org.freedesktop.NetworkManager.DHCP6Config.
    internal class DHCP6Config : NetworkManagerObject
    {
        private const string __Interface = "org.freedesktop.NetworkManager.DHCP6Config";

        public DHCP6Config(NetworkManagerService service, ObjectPath path) : base(service, path)
        {
        }

        public Task<Dictionary<string, VariantValue>> GetOptionsAsync()
            => Connection.CallMethodAsync(CreateGetPropertyMessage(__Interface, "Options"), (m, s) => ReadMessage_v_aesv(m, (NetworkManagerObject)s), this);

        public Task<DHCP6ConfigProperties> GetPropertiesAsync()
            => Connection.CallMethodAsync(CreateGetAllPropertiesMessage(__Interface), (m, s) => ReadMessage(m, (NetworkManagerObject)s), this);

        public ValueTask<IDisposable> WatchPropertiesChangedAsync(Action<Exception, PropertyChanges<DHCP6ConfigProperties>> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
            => WatchPropertiesChangedAsync(__Interface, (m, s) => ReadMessage_sa_sv_as(m, (NetworkManagerObject)s), handler, emitOnCapturedContext, flags);

        /// <summary>
        /// changedList is null when decoding a GetAll reply, so property names are recorded only
        /// while decoding a signal.
        /// </summary>
        private static DHCP6ConfigProperties ReadProperties(ref Reader reader, List<string> changedList = null)
        {
            var value = new DHCP6ConfigProperties();
            var dict_1Snapshot = reader.ReadArrayStart(DBusType.Struct);
            while (reader.HasNext(dict_1Snapshot))
            {
                var key = reader.ReadString();
                if (key == "Options")
                {
                    reader.ReadSignature("a{sv}"u8);
                    value.Options = reader.ReadDictionaryOfStringToVariantValue();
                    changedList?.Add("Options");
                    continue;
                }
                reader.ReadVariantValue();
            }
            return value;
        }

        internal static DHCP6ConfigProperties ReadMessage(Message message, NetworkManagerObject _)
        {
            var reader = message.GetBodyReader();
            return ReadProperties(ref reader);
        }

        internal static PropertyChanges<DHCP6ConfigProperties> ReadMessage_sa_sv_as(Message message, NetworkManagerObject _)
        {
            var reader = message.GetBodyReader();
            // The interface name is read and discarded, but it has to be consumed first. The rest
            // of the body is read in signal order: changed properties, then invalidated names.
            var iface = reader.ReadString();
            var changedList = new List<string>();
            return new PropertyChanges<DHCP6ConfigProperties>(ReadProperties(ref reader, changedList), ReadInvalidated(ref reader), changedList.ToArray());
        }

        internal static string[] ReadInvalidated(ref Reader reader)
        {
            List<string> __invalidated = null;
            var invalidated_1Snapshot = reader.ReadArrayStart(DBusType.String);
            while (reader.HasNext(invalidated_1Snapshot))
            {
                __invalidated ??= new List<string>();
                var key = reader.ReadString();
                // Only Options is kept. Unknown invalidated names are read and dropped.
                switch (key)
                {
                    case "Options":
                        __invalidated.Add("Options");
                        break;
                }

            }

            // Callers always get an array, never null. It is empty when the list had no entries or
            // no recognised names.
            return __invalidated?.ToArray() ?? Array.Empty<string>();
        }
    }
}
