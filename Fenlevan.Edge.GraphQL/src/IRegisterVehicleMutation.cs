using System.CodeDom.Compiler;

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IRegisterVehicleMutation : global::StrawberryShake.IOperationRequestFactory
{
    global::System.Threading.Tasks.Task<
        global::StrawberryShake.IOperationResult<IRegisterVehicleResult>
    > ExecuteAsync(
        RegisterVehicleInput input,
        global::System.Threading.CancellationToken cancellationToken = default
    );

    global::System.IObservable<
        global::StrawberryShake.IOperationResult<IRegisterVehicleResult>
    > Watch(
        RegisterVehicleInput input,
        global::StrawberryShake.ExecutionStrategy? strategy = default
    );
}
