using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVoxelMapFeaturesMutation : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<
        global::StrawberryShake.IOperationResult<ISaveVoxelMapFeaturesResult>
    > ExecuteAsync(
        SaveVoxelMapFeaturesInput input,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<
        global::StrawberryShake.IOperationResult<ISaveVoxelMapFeaturesResult>
    > Watch(
        SaveVoxelMapFeaturesInput input,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
