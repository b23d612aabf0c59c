using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListUsersQuery : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<IListUsersResult>> ExecuteAsync(
        string cursor,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<global::StrawberryShake.IOperationResult<IListUsersResult>> Watch(
        string cursor,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
