/*
 * Stores the client credentials as JSON in the app data directory, and GetFileInfo gives both
 * methods the same path.
 */
using System.Text.Json;
using Fenlevan.Edge.Server.Helpers;

namespace Fenlevan.Edge.Server.Authentication;

/// <summary>
/// Keeps the credentials in clientcredentials.json beside appstate.json; no file means not registered.
/// </summary>
public class FileClientCredentialStore : IClientCredentialStore
{
    private static FileInfo GetFileInfo()
        => new(System.IO.Path.Combine(FileSystemHelper.GetAppDataDirectory().FullName, "clientcredentials.json"));

    public async ValueTask<ClientCredentials?> GetClientCredentialsAsync()
    {
        var fileInfo = GetFileInfo();
        // A missing file returns null, which the token manager reports as "Client is not
        // registered".
        if (!fileInfo.Exists) return null;

        await using var stream = fileInfo.OpenRead();
        return await JsonSerializer.DeserializeAsync<ClientCredentials>(stream);
    }

    public Task SetClientCredentialsAsync(ClientCredentials credentials)
        => File.WriteAllTextAsync(GetFileInfo().FullName, JsonSerializer.Serialize(credentials));
}
