// Stand-in for the StrawberryShake serialization runtime (not served by any registry): the resolver
// that finds and initializes formatters, and the scalar serializers the client's documents use.
using System.Globalization;
using System.Text.Json;
using System.Xml;

namespace StrawberryShake.Serialization;

public interface ISerializer
{
    string TypeName { get; }
}

public interface IInputValueFormatter : ISerializer
{
    object? Format(object? runtimeValue);
}

public interface IInputObjectFormatter : IInputValueFormatter
{
    void Initialize(ISerializerResolver serializerResolver);
}

public interface ILeafValueParser<in TSerialized, out TRuntime>
{
    TRuntime Parse(TSerialized serializedValue);
}

public interface ISerializerResolver
{
    IInputValueFormatter GetInputValueFormatter(string typeName);
    ILeafValueParser<TSerialized, TRuntime> GetLeafValueParser<TSerialized, TRuntime>(string typeName);
}

/// <summary>Finds serializers by type name; the first one given for a name wins.</summary>
public class SerializerResolver : ISerializerResolver
{
    private readonly Dictionary<string, ISerializer> _serializers = [];

    public SerializerResolver(IEnumerable<ISerializer> serializers)
    {
        foreach (var serializer in serializers)
        {
            _serializers.TryAdd(serializer.TypeName, serializer);
        }
        foreach (var formatter in _serializers.Values.OfType<IInputObjectFormatter>())
        {
            formatter.Initialize(this);
        }
    }

    public IInputValueFormatter GetInputValueFormatter(string typeName)
        => _serializers.GetValueOrDefault(typeName) as IInputValueFormatter
            ?? throw new ArgumentException($"There is no formatter for the type `{typeName}`.", nameof(typeName));

    public ILeafValueParser<TSerialized, TRuntime> GetLeafValueParser<TSerialized, TRuntime>(string typeName)
        => _serializers.GetValueOrDefault(typeName) as ILeafValueParser<TSerialized, TRuntime>
            ?? throw new ArgumentException($"There is no parser from {typeof(TSerialized).Name} to {typeof(TRuntime).Name} for the type `{typeName}`.", nameof(typeName));
}

public abstract class ScalarSerializer<TSerialized, TRuntime>(string typeName) : IInputValueFormatter, ILeafValueParser<TSerialized, TRuntime>
{
    public string TypeName { get; } = typeName;

    public abstract TRuntime Parse(TSerialized serializedValue);

    public object? Format(object? runtimeValue) => runtimeValue is null ? null : Serialize(runtimeValue);

    protected abstract object Serialize(object runtimeValue);
}

public class StringSerializer() : ScalarSerializer<string, string>("String")
{
    public override string Parse(string serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => (string)runtimeValue;
}

public class IdSerializer() : ScalarSerializer<string, string>("ID")
{
    public override string Parse(string serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => runtimeValue.ToString()!;
}

public class BooleanSerializer() : ScalarSerializer<bool, bool>("Boolean")
{
    public override bool Parse(bool serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => (bool)runtimeValue;
}

public class ByteSerializer() : ScalarSerializer<byte, byte>("Byte")
{
    public override byte Parse(byte serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => Convert.ToByte(runtimeValue);
}

public class ShortSerializer() : ScalarSerializer<short, short>("Short")
{
    public override short Parse(short serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => Convert.ToInt16(runtimeValue);
}

public class IntSerializer() : ScalarSerializer<int, int>("Int")
{
    public override int Parse(int serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => Convert.ToInt32(runtimeValue);
}

public class LongSerializer() : ScalarSerializer<long, long>("Long")
{
    public override long Parse(long serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => Convert.ToInt64(runtimeValue);
}

public class FloatSerializer() : ScalarSerializer<double, double>("Float")
{
    public override double Parse(double serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => Convert.ToDouble(runtimeValue);
}

public class DecimalSerializer() : ScalarSerializer<decimal, decimal>("Decimal")
{
    public override decimal Parse(decimal serializedValue) => serializedValue;
    protected override object Serialize(object runtimeValue) => Convert.ToDecimal(runtimeValue);
}

public class UrlSerializer() : ScalarSerializer<string, Uri>("URL")
{
    public override Uri Parse(string serializedValue) => new(serializedValue, UriKind.RelativeOrAbsolute);
    protected override object Serialize(object runtimeValue) => ((Uri)runtimeValue).OriginalString;
}

public class UUIDSerializer() : ScalarSerializer<string, Guid>("UUID")
{
    public override Guid Parse(string serializedValue) => Guid.Parse(serializedValue);
    protected override object Serialize(object runtimeValue) => ((Guid)runtimeValue).ToString("D");
}

/// <summary>
/// Writes RFC 3339 with an offset; a DateTime of unspecified kind (as read back from SQLite) counts as UTC.
/// </summary>
public class DateTimeSerializer() : ScalarSerializer<string, DateTime>("DateTime")
{
    public override DateTime Parse(string serializedValue)
        => DateTimeOffset.Parse(serializedValue, CultureInfo.InvariantCulture).UtcDateTime;

    protected override object Serialize(object runtimeValue) => (runtimeValue switch
    {
        DateTimeOffset offset => offset,
        DateTime { Kind: DateTimeKind.Unspecified } time => new DateTimeOffset(time, TimeSpan.Zero),
        DateTime time => new DateTimeOffset(time),
        _ => throw new GraphQLClientException($"DateTime can't serialize {runtimeValue.GetType()}.")
    }).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
}

public class DateSerializer() : ScalarSerializer<string, DateTime>("Date")
{
    public override DateTime Parse(string serializedValue) => DateTime.ParseExact(serializedValue, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    protected override object Serialize(object runtimeValue) => ((DateTime)runtimeValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
}

public class LocalDateSerializer() : ScalarSerializer<string, DateOnly>("LocalDate")
{
    public override DateOnly Parse(string serializedValue) => DateOnly.ParseExact(serializedValue, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    protected override object Serialize(object runtimeValue) => ((DateOnly)runtimeValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
}

public class LocalDateTimeSerializer() : ScalarSerializer<string, DateTime>("LocalDateTime")
{
    public override DateTime Parse(string serializedValue) => DateTime.Parse(serializedValue, CultureInfo.InvariantCulture);
    protected override object Serialize(object runtimeValue) => ((DateTime)runtimeValue).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
}

public class LocalTimeSerializer() : ScalarSerializer<string, TimeOnly>("LocalTime")
{
    public override TimeOnly Parse(string serializedValue) => TimeOnly.Parse(serializedValue, CultureInfo.InvariantCulture);
    protected override object Serialize(object runtimeValue) => ((TimeOnly)runtimeValue).ToString("HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
}

public class ByteArraySerializer() : ScalarSerializer<string, byte[]>("ByteArray")
{
    public override byte[] Parse(string serializedValue) => Convert.FromBase64String(serializedValue);
    protected override object Serialize(object runtimeValue) => Convert.ToBase64String((byte[])runtimeValue);
}

/// <summary>ISO 8601 durations such as PT1H30M or P7D.</summary>
public class TimeSpanSerializer() : ScalarSerializer<string, TimeSpan>("TimeSpan")
{
    public override TimeSpan Parse(string serializedValue) => XmlConvert.ToTimeSpan(serializedValue);
    protected override object Serialize(object runtimeValue) => XmlConvert.ToString((TimeSpan)runtimeValue);
}

/// <summary>The scalar Any: JSON passes through as it is.</summary>
public class JsonSerializer() : ScalarSerializer<JsonElement, JsonElement>("Any")
{
    public override JsonElement Parse(JsonElement serializedValue) => serializedValue.Clone();
    protected override object Serialize(object runtimeValue) => (JsonElement)runtimeValue;
}
