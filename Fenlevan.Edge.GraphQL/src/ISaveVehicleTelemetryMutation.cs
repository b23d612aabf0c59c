using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleTelemetryMutation : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<
        global::StrawberryShake.IOperationResult<ISaveVehicleTelemetryResult>
    > ExecuteAsync(
        SaveVehicleTelemetryInput input,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<
        global::StrawberryShake.IOperationResult<ISaveVehicleTelemetryResult>
    > Watch(
        SaveVehicleTelemetryInput input,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
