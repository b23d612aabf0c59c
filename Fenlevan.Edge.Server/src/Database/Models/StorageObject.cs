using System.Security.Cryptography;
using System.Text;

using HotChocolate;

namespace Fenlevan.Edge.Server.Database.Models;

public record StorageObject(string Url, string? ContentType, string? ETag)
{
    /// <summary>
    /// Generates a file name from the prefix and the MD5 hash of the entity tag.
    /// </summary>
    /// <param name="prefix"></param>
    /// <returns></returns>
    [GraphQLIgnore]
    public string FileName(string prefix)
    {
        // A null ETag hashes like an empty one, so all untagged objects share one name.
        var hash = MD5.HashData(Encoding.UTF8.GetBytes(ETag ?? string.Empty));

        // MD5 gives 16 bytes, so the name is the prefix plus 32 lowercase hex characters.
        return prefix + Convert.ToHexStringLower(hash);
    }
}
