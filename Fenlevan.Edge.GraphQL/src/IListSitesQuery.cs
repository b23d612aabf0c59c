using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSitesQuery : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<IListSitesResult>> ExecuteAsync(
        string? cursor,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<global::StrawberryShake.IOperationResult<IListSitesResult>> Watch(
        string? cursor,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
