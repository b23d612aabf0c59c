// Stand-in for the StrawberryShake JSON pieces (not served by any registry): the variable writer,
// the base the generated result builders use to read {data, errors}, and the comparison helper.
using System.Collections;
using System.Text.Json;
using StrawberryShake.Transport;

namespace StrawberryShake.Json
{
    public class JsonResultPatcher : IResultPatcher<JsonDocument>;

    /// <summary>
    /// Reads a GraphQL response: "data" goes through the operation's data info and result factory,
    /// "errors" and a failed exchange become client errors.
    /// </summary>
    public abstract class JsonResultBuilder<TResultData>(IOperationResultDataFactory<TResultData> resultDataFactory)
        : IOperationResultBuilder<JsonDocument, TResultData> where TResultData : class
    {
        public IOperationResult<TResultData> Build(Response<JsonDocument> response)
        {
            TResultData? data = null;
            var errors = new List<IClientError>();
            using (response)
            {
                try
                {
                    if (response.Body?.RootElement is { ValueKind: JsonValueKind.Object } root)
                    {
                        if (root.TryGetProperty("errors", out var list) && list.ValueKind == JsonValueKind.Array)
                        {
                            errors.AddRange(list.EnumerateArray().Select(ParseError));
                        }
                        if (root.TryGetProperty("data", out var obj) && obj.ValueKind == JsonValueKind.Object)
                        {
                            data = resultDataFactory.Create(BuildData(obj));
                        }
                    }
                }
                catch (Exception ex)
                {
                    errors.Add(new ClientError(ex.Message, ex.GetType().Name));
                }
                if (response.Exception is { } exception)
                {
                    errors.Add(new ClientError(exception.Message, exception.GetType().Name));
                }
                else if (data is null && errors.Count == 0)
                {
                    errors.Add(new ClientError("The response holds neither data nor errors."));
                }
            }
            return new OperationResult<TResultData>(data, errors);
        }

        protected abstract IOperationResultDataInfo BuildData(JsonElement data);

        private static IClientError ParseError(JsonElement error)
        {
            var message = error.TryGetProperty("message", out var m) ? m.GetString() : null;
            Dictionary<string, object?>? extensions = null;
            if (error.TryGetProperty("extensions", out var ext) && ext.ValueKind == JsonValueKind.Object)
            {
                extensions = (Dictionary<string, object?>)ToObject(ext)!;
            }
            return new ClientError(message ?? "Unknown error.", extensions?.GetValueOrDefault("code") as string, extensions);
        }

        private static object? ToObject(JsonElement value) => value.ValueKind switch
        {
            JsonValueKind.Object => value.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value)),
            JsonValueKind.Array => value.EnumerateArray().Select(ToObject).ToList(),
            JsonValueKind.String => value.GetString(),
            JsonValueKind.Number => value.TryGetInt64(out var l) ? (object)l : value.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }
}

namespace StrawberryShake.Json.Serialization
{
    /// <summary>Writes what the input formatters produce as JSON.</summary>
    public static class JsonValueWriter
    {
        public static void WriteValue(Utf8JsonWriter writer, object? value)
        {
            switch (value)
            {
                case null: writer.WriteNullValue(); break;
                case string s: writer.WriteStringValue(s); break;
                case bool b: writer.WriteBooleanValue(b); break;
                case byte or short or int or long: writer.WriteNumberValue(Convert.ToInt64(value)); break;
                case float or double: writer.WriteNumberValue(Convert.ToDouble(value)); break;
                case decimal d: writer.WriteNumberValue(d); break;
                case JsonElement e: e.WriteTo(writer); break;
                case IEnumerable<KeyValuePair<string, object?>> fields:
                    writer.WriteStartObject();
                    foreach (var field in fields)
                    {
                        writer.WritePropertyName(field.Key);
                        WriteValue(writer, field.Value);
                    }
                    writer.WriteEndObject();
                    break;
                case IEnumerable items:
                    writer.WriteStartArray();
                    foreach (var item in items)
                    {
                        WriteValue(writer, item);
                    }
                    writer.WriteEndArray();
                    break;
                default: throw new GraphQLClientException($"A value of type {value.GetType()} can't be written as JSON.");
            }
        }
    }
}

namespace StrawberryShake.Internal
{
    public static class ComparisonHelper
    {
        public static bool Equals<T>(T first, T second) => EqualityComparer<T>.Default.Equals(first, second);

        public static bool SequenceEqual<T>(IEnumerable<T>? first, IEnumerable<T>? second)
            => ReferenceEquals(first, second) || (first is not null && second is not null && first.SequenceEqual(second));
    }
}
