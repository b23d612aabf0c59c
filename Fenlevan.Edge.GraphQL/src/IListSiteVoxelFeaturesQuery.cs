using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IListSiteVoxelFeaturesQuery : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<IListSiteVoxelFeaturesResult>> ExecuteAsync(
        global::System.Guid siteId,
        int mapId,
        global::System.DateTime? since,
        string? after,
        int? limit,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<
        global::StrawberryShake.IOperationResult<IListSiteVoxelFeaturesResult>
    > Watch(
        global::System.Guid siteId,
        int mapId,
        global::System.DateTime? since,
        string? after,
        int? limit,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
