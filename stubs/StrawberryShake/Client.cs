// Stand-in for the StrawberryShake client runtime (not served by any registry): requests, results,
// errors, executor and the store/factory contracts the generated client implements.
using Microsoft.Extensions.DependencyInjection;
using StrawberryShake.Transport;

namespace StrawberryShake;

public enum OperationKind { Query, Mutation }

public enum RequestStrategy { Default }

public enum ExecutionStrategy { NetworkOnly }

public sealed class DocumentHash
{
    /// <summary>
    /// The algorithm argument is dropped. StrawberryShake's DocumentHash also keeps it as
    /// Algorithm.
    /// </summary>
    public DocumentHash(string algorithm, string value) => Value = value;

    public string Value { get; }
}

public interface IDocument
{
    OperationKind Kind { get; }
    ReadOnlySpan<byte> Body { get; }
    DocumentHash Hash { get; }
}

public sealed class OperationRequest
{
    // The id (the document hash) is not sent: the hub gets the full query text every time.
    public OperationRequest(string? id, string name, IDocument document, IReadOnlyDictionary<string, object?>? variables = null,
        object? files = null, RequestStrategy strategy = RequestStrategy.Default)
        => (Name, Document, Variables) = (name, document, variables ?? new Dictionary<string, object?>());

    public string Name { get; }
    public IDocument Document { get; }
    public IReadOnlyDictionary<string, object?> Variables { get; }
}

public interface IOperationRequestFactory
{
    Type ResultType { get; }
    OperationRequest Create(IReadOnlyDictionary<string, object?> variables);
}

public interface IOperationExecutor<TResultData> where TResultData : class
{
    Task<IOperationResult<TResultData>> ExecuteAsync(OperationRequest request, CancellationToken cancellationToken = default);
    IObservable<IOperationResult<TResultData>> Watch(OperationRequest request, ExecutionStrategy? strategy = null);
}

public interface IOperationResult
{
    IReadOnlyList<IClientError> Errors { get; }
}

public interface IOperationResult<out TResultData> : IOperationResult where TResultData : class
{
    TResultData? Data { get; }
}

public sealed class OperationResult<TResultData>(TResultData? data, IReadOnlyList<IClientError> errors) : IOperationResult<TResultData>
    where TResultData : class
{
    public TResultData? Data { get; } = data;
    public IReadOnlyList<IClientError> Errors { get; } = errors;
}

public interface IClientError
{
    string Message { get; }
    string? Code { get; }
    IReadOnlyDictionary<string, object?>? Extensions { get; }
}

public sealed class ClientError(string message, string? code = null, IReadOnlyDictionary<string, object?>? extensions = null) : IClientError
{
    public string Message { get; } = message;
    public string? Code { get; } = code;
    public IReadOnlyDictionary<string, object?>? Extensions { get; } = extensions;
    public override string ToString() => Code is null ? Message : $"{Code}: {Message}";
}

public static class OperationResultExtensions
{
    public static bool IsSuccessResult(this IOperationResult result) => result.Errors.Count == 0;
    public static bool IsErrorResult(this IOperationResult result) => result.Errors.Count > 0;
}

public class GraphQLClientException(string message) : Exception(message);

/// <summary>
/// An empty struct here. StrawberryShake's EntityId carries a type name and a value.
/// </summary>
public readonly struct EntityId;

public interface IEntityStoreSnapshot;

public interface IEntityStore;

public interface IOperationStore;

public interface IEntityIdSerializer;

public interface IOperationResultDataInfo
{
    IReadOnlyCollection<EntityId> EntityIds { get; }
    ulong Version { get; }
    IOperationResultDataInfo WithVersion(ulong version);
}

public interface IOperationResultDataFactory
{
    Type ResultType { get; }
    object Create(IOperationResultDataInfo dataInfo, IEntityStoreSnapshot? snapshot = null);
}

public interface IOperationResultDataFactory<out TResultData> : IOperationResultDataFactory where TResultData : class
{
    new TResultData Create(IOperationResultDataInfo dataInfo, IEntityStoreSnapshot? snapshot = null);
}

public interface IOperationResultBuilder<TResponseBody, TResultData> where TResultData : class
{
    IOperationResult<TResultData> Build(Response<TResponseBody> response);
}

public interface IResultPatcher<TResponseBody>;

/// <summary>Sends each request over the connection and builds the result; nothing is cached.</summary>
public class StorelessOperationExecutor<TData, TResult> : IOperationExecutor<TResult> where TResult : class
{
    private readonly IConnection<TData> _connection;
    private readonly Func<IOperationResultBuilder<TData, TResult>> _resultBuilder;

    // No operation uses @defer, so responses are never patched.
    public StorelessOperationExecutor(IConnection<TData> connection, Func<IOperationResultBuilder<TData, TResult>> resultBuilder,
        Func<IResultPatcher<TData>> resultPatcher) => (_connection, _resultBuilder) = (connection, resultBuilder);

    public async Task<IOperationResult<TResult>> ExecuteAsync(OperationRequest request, CancellationToken cancellationToken = default)
        => _resultBuilder().Build(await _connection.ExecuteAsync(request, cancellationToken).ConfigureAwait(false));

    public IObservable<IOperationResult<TResult>> Watch(OperationRequest request, ExecutionStrategy? strategy = null)
        => new OneShot(ct => ExecuteAsync(request, ct));

    private sealed class OneShot(Func<CancellationToken, Task<IOperationResult<TResult>>> execute) : IObservable<IOperationResult<TResult>>
    {
        public IDisposable Subscribe(IObserver<IOperationResult<TResult>> observer)
        {
            var cts = new CancellationTokenSource();
            var token = cts.Token;
            _ = Task.Run(async () =>
            {
                try
                {
                    var result = await execute(token).ConfigureAwait(false);
                    if (!token.IsCancellationRequested)
                    {
                        observer.OnNext(result);
                        observer.OnCompleted();
                    }
                }
                catch (Exception ex) when (!token.IsCancellationRequested)
                {
                    observer.OnError(ex);
                }
                catch (OperationCanceledException)
                {
                }
            });
            return new Unsubscriber(cts);
        }
    }

    private sealed class Unsubscriber(CancellationTokenSource cts) : IDisposable
    {
        public void Dispose() => cts.Cancel();
    }
}

public interface IStoreAccessor
{
    IOperationStore OperationStore { get; }
    IEntityStore EntityStore { get; }
    IEntityIdSerializer EntityIdSerializer { get; }
    IOperationRequestFactory GetOperationRequestFactory(Type resultType);
    IOperationResultDataFactory GetOperationResultDataFactory(Type resultType);
}

public interface IClientBuilder<T> where T : IStoreAccessor;

public class ClientBuilder<T> : IClientBuilder<T> where T : IStoreAccessor
{
    /// <summary>
    /// The arguments are ignored and none is exposed, unlike StrawberryShake, whose builder keeps
    /// the client name and both service collections.
    /// </summary>
    public ClientBuilder(string clientName, IServiceCollection services, IServiceCollection clientServices)
    {
    }
}
