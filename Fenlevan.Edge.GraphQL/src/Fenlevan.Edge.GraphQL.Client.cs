/*
 * Declares the typed contracts for two GraphQL operations on a StrawberryShake client. The
 * UpdateVehicle mutation takes an UpdateVehicleInput and returns a result whose UpdateVehicle
 * payload carries a read-only list of errors, each with a code and a message. The
 * SaveVoxelMapFeatures payload exposes the same error shape through its own types. With nullable
 * annotations on, these strings and lists are declared non-null.
 */
#nullable enable

#pragma warning disable CS1591

namespace Fenlevan.Edge.GraphQL
{
    using System = global::System;
    using global::System.Runtime.Serialization;
    using global::System.Text.Json;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::StrawberryShake;
    using global::StrawberryShake.Transport;
    using global::StrawberryShake.Transport.Http;
    using global::Microsoft.Extensions.DependencyInjection;

    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public interface ISaveVoxelMapFeatures_SaveVoxelMapFeatures
    {
        /// <summary>
        /// Errors are reported inside the payload as data, apart from any transport-level errors on
        /// the operation result.
        /// </summary>
        global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors> Errors { get; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public interface ISaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors
    {
        global::System.String Code { get; }

        global::System.String Message { get; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public interface IUpdateVehicleMutation
        : global::StrawberryShake.IOperationRequestFactory
    {
        /// <summary>
        /// Runs the mutation once and wraps the typed data in IOperationResult, so callers should
        /// check that wrapper for errors before reading UpdateVehicle.
        /// </summary>
        global::System.Threading.Tasks.Task<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult>> ExecuteAsync(
            global::Fenlevan.Edge.GraphQL.UpdateVehicleInput input, 
            global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken));

        /// <summary>
        /// Returns an observable of results, and a null strategy leaves the choice of execution
        /// strategy to the client.
        /// </summary>
        global::System.IObservable<global::StrawberryShake.IOperationResult<global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult>> Watch(
            global::Fenlevan.Edge.GraphQL.UpdateVehicleInput input, 
            global::System.Nullable<global::StrawberryShake.ExecutionStrategy> strategy = null);
    }

    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public interface IUpdateVehicleResult
    {
        /// <summary>
        /// Holds the mutation's payload, whose Errors list carries the operation's own failures.
        /// </summary>
        global::Fenlevan.Edge.GraphQL.IUpdateVehicle_UpdateVehicle UpdateVehicle { get; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public interface IUpdateVehicle_UpdateVehicle
    {
        global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.IUpdateVehicle_UpdateVehicle_Errors> Errors { get; }
    }

    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public interface IUpdateVehicle_UpdateVehicle_Errors
    {
        global::System.String Code { get; }

        global::System.String Message { get; }
    }
}
