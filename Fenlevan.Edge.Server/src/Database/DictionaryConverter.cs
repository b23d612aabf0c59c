/*
 * Stores a dictionary column as JSON text and reads it back, matching property names
 * case-insensitively. Values read back as object arrive as JsonElement.
 */
using System.Text.Json;

namespace Fenlevan.Edge.Server.Database;

public class DictionaryConverter : ValueConverter<IDictionary<string, object?>, string>
{
    private static readonly JsonSerializerOptions _options = new()
    {
        PropertyNameCaseInsensitive = true
    };
    
    public DictionaryConverter() : base(
        dictionary => JsonSerializer.Serialize(dictionary, _options),
        json => JsonSerializer.Deserialize<IDictionary<string, object?>>(json, _options)!
    )
    {
    }
}
