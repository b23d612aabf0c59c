// Stand-in for the StrawberryShake transport (not served by any registry): the HTTP connection that
// POSTs {operationName, query, variables} as JSON and hands back the JSON response.
using System.Net.Http.Headers;
using System.Text.Json;
using StrawberryShake.Json.Serialization;

namespace StrawberryShake.Transport
{
    public interface IConnection<TBody>
    {
        Task<Response<TBody>> ExecuteAsync(OperationRequest request, CancellationToken cancellationToken = default);
    }

    /// <summary>The response body, and the exception if the exchange failed (both may be set).</summary>
    public sealed class Response<TBody>(TBody? body, Exception? exception) : IDisposable
    {
        public TBody? Body { get; } = body;
        public Exception? Exception { get; } = exception;
        public void Dispose() => (Body as IDisposable)?.Dispose();
    }
}

namespace StrawberryShake.Transport.Http
{
    public interface IHttpConnection : IConnection<JsonDocument>;

    public class HttpConnection(Func<HttpClient> createClient) : IHttpConnection
    {
        public async Task<Response<JsonDocument>> ExecuteAsync(OperationRequest request, CancellationToken cancellationToken = default)
        {
            try
            {
                var client = createClient();
                using var content = new ByteArrayContent(WriteBody(request));
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                // A null URI sends the request to the client's BaseAddress.
                using var message = new HttpRequestMessage(HttpMethod.Post, (Uri?)null) { Content = content };
                message.Headers.Accept.ParseAdd("application/graphql-response+json, application/json");
                using var response = await client.SendAsync(message, cancellationToken).ConfigureAwait(false);
                var bytes = await response.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false);
                var error = response.IsSuccessStatusCode ? null : new HttpRequestException(
                    $"Response status code does not indicate success: {(int)response.StatusCode} ({response.ReasonPhrase}).", null, response.StatusCode);
                try
                {
                    return new Response<JsonDocument>(JsonDocument.Parse(bytes), error);
                }
                catch (JsonException) when (error is not null)
                {
                    return new Response<JsonDocument>(null, error);
                }
            }
            catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
            {
                return new Response<JsonDocument>(null, ex);
            }
        }

        private static byte[] WriteBody(OperationRequest request)
        {
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream))
            {
                writer.WriteStartObject();
                writer.WriteString("operationName", request.Name);
                writer.WriteString("query", request.Document.Body);
                writer.WritePropertyName("variables");
                JsonValueWriter.WriteValue(writer, request.Variables);
                writer.WriteEndObject();
            }
            return stream.ToArray();
        }
    }
}

namespace StrawberryShake.Transport.WebSockets
{
    public interface ISocketProtocol;

    public interface ISocketClient;

    public interface ISocketConnectionInterceptor
    {
        ValueTask<object?> CreateConnectionInitPayload(ISocketProtocol protocol, CancellationToken cancellationToken);
        void OnConnectionOpened(ISocketClient client);
        void OnConnectionClosed(ISocketClient client);
    }
}
