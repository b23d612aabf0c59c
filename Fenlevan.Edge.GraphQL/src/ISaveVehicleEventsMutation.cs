using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleEventsMutation : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<
        global::StrawberryShake.IOperationResult<ISaveVehicleEventsResult>
    > ExecuteAsync(
        SaveVehicleEventsInput input,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<
        global::StrawberryShake.IOperationResult<ISaveVehicleEventsResult>
    > Watch(
        SaveVehicleEventsInput input,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
