using System.Text.Json;
using Microsoft.Extensions.Options;

namespace Fenlevan.Edge.Server.Authentication;

/// <summary>
/// Gets an access token from {Authority}/connect/token with the stored client credentials and keeps it
/// until shortly before it expires.
/// </summary>
public class ClientCredentialsTokenManager(
    IHttpClientFactory httpClientFactory,
    IClientCredentialStore credentialStore,
    IOptions<AuthenticationOptions> options)
{
    private string? _accessToken;
    private DateTime _expiresAt;

    public async Task<string> GetAccessTokenAsync(CancellationToken cancellationToken = default)
    {
        if (_accessToken is not null && DateTime.UtcNow < _expiresAt) return _accessToken;

        var credentials = await credentialStore.GetClientCredentialsAsync()
            ?? throw new InvalidOperationException("Client is not registered");

        using var httpClient = httpClientFactory.CreateClient("HttpClient");
        using var response = await httpClient.PostAsync($"{options.Value.Authority.TrimEnd('/')}/connect/token",
            new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = credentials.ClientId,
                ["client_secret"] = credentials.ClientSecret
            }), cancellationToken);
        response.EnsureSuccessStatusCode();

        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync(cancellationToken));
        // Renewed a minute early, so a token is never sent just as it expires.
        var expiresIn = json.RootElement.TryGetProperty("expires_in", out var e) ? e.GetInt32() - 60 : 0;
        _expiresAt = DateTime.UtcNow.AddSeconds(expiresIn);
        return _accessToken = json.RootElement.GetProperty("access_token").GetString()!;
    }
}
