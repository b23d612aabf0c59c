using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IGetSiteQuery : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<IGetSiteResult>> ExecuteAsync(
        global::System.Guid siteId,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<global::StrawberryShake.IOperationResult<IGetSiteResult>> Watch(
        global::System.Guid siteId,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
