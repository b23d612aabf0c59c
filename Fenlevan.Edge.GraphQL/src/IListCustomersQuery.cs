using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListCustomersQuery : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<IListCustomersResult>> ExecuteAsync(
        string? cursor,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<global::StrawberryShake.IOperationResult<IListCustomersResult>> Watch(
        string? cursor,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
