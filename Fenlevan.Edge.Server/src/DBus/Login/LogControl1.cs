using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus.Login;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using global::Tmds.DBus.Protocol;

#if !ANDROID && !IOS
internal class LogControl1 : Login1Object
{
    private const string __Interface = "org.freedesktop.LogControl1";
    public LogControl1(Login1Service service, ObjectPath path) : base(service, path)
    {
    }

    public Task SetLogLevelAsync(string value)
    {
        MessageBuffer __request = __Create_SetLogLevelAsync_MessageBuffer(value);
        return Connection.CallMethodAsync(__request);
    }

    public Task SetLogTargetAsync(string value)
    {
        MessageBuffer __request = __Create_SetLogTargetAsync_MessageBuffer(value);
        return Connection.CallMethodAsync(__request);
    }

    public Task<string> GetLogLevelAsync()
        => Connection.CallMethodAsync<string>(CreateGetPropertyMessage(__Interface, "LogLevel"), (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);

    public Task<string> GetLogTargetAsync()
        => Connection.CallMethodAsync<string>(CreateGetPropertyMessage(__Interface, "LogTarget"), (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);

    public Task<string> GetSyslogIdentifierAsync()
        => Connection.CallMethodAsync<string>(CreateGetPropertyMessage(__Interface, "SyslogIdentifier"), (Message m, object? s) => ReadMessage_v_s(m, (Login1Object)s!), this);

    public Task<LogControl1Properties> GetPropertiesAsync()
        => Connection.CallMethodAsync<LogControl1Properties>(CreateGetAllPropertiesMessage(__Interface), (Message m, object? s) => __Get_LogControl1Properties(m, (Login1Object)s!), this);

    public ValueTask<IDisposable> WatchPropertiesChangedAsync(Action<Exception?, PropertyChanges<LogControl1Properties>> handler, bool emitOnCapturedContext = true, ObserverFlags flags = ObserverFlags.None)
        => this.WatchPropertiesChangedAsync<LogControl1Properties>(__Interface, (Message m, object? s) => __Get_LogControl1_PropertyChanges(m, (Login1Object)s!), handler, emitOnCapturedContext, flags);

    private static LogControl1Properties ReadProperties(ref Reader reader, List<string>? changedList = null)
    {
        var p = new LogControl1Properties();
        var headers = reader.ReadArrayStart(DBusType.Struct);
        while (reader.HasNext(headers))
        {
            var key = reader.ReadString();
            switch (key)
            {
                case "LogLevel":
                    reader.ReadSignature("s"u8);
                    p.LogLevel = reader.ReadString();
                    changedList?.Add("LogLevel");
                    break;
                case "LogTarget":
                    reader.ReadSignature("s"u8);
                    p.LogTarget = reader.ReadString();
                    changedList?.Add("LogTarget");
                    break;
                case "SyslogIdentifier":
                    reader.ReadSignature("s"u8);
                    p.SyslogIdentifier = reader.ReadString();
                    changedList?.Add("SyslogIdentifier");
                    break;
                default:
                    // Skip unknown properties
                    reader.ReadVariantValue();
                    break;
            }
        }
        return p;
    }

    private MessageBuffer __Create_SetLogLevelAsync_MessageBuffer(string value)
    {
        var writer = Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(
            destination: Service.Destination,
            path: Path,
            @interface: "org.freedesktop.DBus.Properties",
            signature: "ssv",
            member: "Set");
        writer.WriteString(__Interface);
        writer.WriteString("LogLevel");
        writer.WriteSignature("s");
        writer.WriteString(value);
        return writer.CreateMessage();
    }

    private MessageBuffer __Create_SetLogTargetAsync_MessageBuffer(string value)
    {
        var writer = Connection.GetMessageWriter();
        writer.WriteMethodCallHeader(
            destination: Service.Destination,
            path: Path,
            @interface: "org.freedesktop.DBus.Properties",
            signature: "ssv",
            member: "Set");
        writer.WriteString(__Interface);
        writer.WriteString("LogTarget");
        writer.WriteSignature("s");
        writer.WriteString(value);
        return writer.CreateMessage();
    }

    internal static LogControl1Properties __Get_LogControl1Properties(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        return ReadProperties(ref reader);
    }

    internal static PropertyChanges<LogControl1Properties> __Get_LogControl1_PropertyChanges(Message message, Login1Object _)
    {
        var reader = message.GetBodyReader();
        var _interfaceName = reader.ReadString();
        var changed = new List<string>();
        var properties = ReadProperties(ref reader, changed);

        return new PropertyChanges<LogControl1Properties>(properties, __Read_String_Array(ref reader), changed.ToArray());
    }

    internal static string[] __Read_String_Array(ref Reader reader)
    {
        List<string>? values = null;
        var values_headers = reader.ReadArrayStart(DBusType.String);
        while (reader.HasNext(values_headers))
        {
            values ??= new List<string>();
            var value = reader.ReadString();

            switch (value)
            {
                case "LogLevel":
                    values.Add("LogLevel");
                    break;
                case "LogTarget":
                    values.Add("LogTarget");
                    break;
                case "SyslogIdentifier":
                    values.Add("SyslogIdentifier");
                    break;
            }
        }

        return values?.ToArray() ?? Array.Empty<string>();
    }
}
#endif
