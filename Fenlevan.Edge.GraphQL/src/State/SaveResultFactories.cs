/*
 * Each factory turns its matching ResultInfo into the public result. Create first checks the
 * concrete info type. It then maps the root ResultData and each of its ErrorData entries, choosing
 * the concrete class by __typename. Only "Result" and "Error" are accepted; any other typename
 * throws NotSupportedException, and a wrong info type throws ArgumentException. The snapshot
 * argument is never read. The explicit non-generic Create forwards to the typed one, so both entry
 * points return the same kind of object.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVehicleTelemetryResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryResult>
{
    /// <summary>
    /// Reports the interface type, even though Create returns the concrete
    /// SaveVehicleTelemetryResult class.
    /// </summary>
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetryResult);

    public global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        // Only this exact info class passes; passing an UpdateVehicleResultInfo falls through to
        // the ArgumentException.
        if (dataInfo is SaveVehicleTelemetryResultInfo resultInfo)
        {
            return new global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryResult(MapNonNullableISaveVehicleTelemetry_SaveVehicleTelemetry(resultInfo.SaveVehicleTelemetry));
        }

        throw new ArgumentException("SaveVehicleTelemetryResultInfo expected.");
    }

    private global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetry_SaveVehicleTelemetry MapNonNullableISaveVehicleTelemetry_SaveVehicleTelemetry(ResultData data)
    {
        // The comparison is ordinal and case-sensitive, so a typename of "result" throws
        // NotSupportedException.
        if (data.__typename.Equals("Result", StringComparison.Ordinal))
        {
            // When Errors is null, the ?. yields null and the ! only silences the compiler, so the
            // Result receives a null list. An empty Errors gives an empty list, and three errors
            // give three mapped entries in the same order.
            return new global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetry_SaveVehicleTelemetry_Result(data.Errors?.Select(MapNonNullableISaveVehicleTelemetry_SaveVehicleTelemetry_Errors).ToList()!);
        }

        throw new NotSupportedException();
    }

    private global::Fenlevan.Edge.GraphQL.ISaveVehicleTelemetry_SaveVehicleTelemetry_Errors MapNonNullableISaveVehicleTelemetry_SaveVehicleTelemetry_Errors(ErrorData data)
    {
        if (data.__typename.Equals("Error", StringComparison.Ordinal))
        {
            // A null Code or Message throws ArgumentNullException without a parameter name, and
            // one such error entry makes the whole Create call fail.
            return new global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetry_SaveVehicleTelemetry_Errors_Error(data.Code ?? throw new ArgumentNullException(), data.Message ?? throw new ArgumentNullException());
        }

        throw new NotSupportedException();
    }

    /// <summary>
    /// Lets callers that hold only the non-generic factory interface get the same result, returned
    /// as object.
    /// </summary>
    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class SaveVoxelMapFeaturesResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesResult>
{
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeaturesResult);

    public global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is SaveVoxelMapFeaturesResultInfo resultInfo)
        {
            // The voxel-feature save uses the same mapping chain, with its own info type and
            // result classes.
            return new global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeaturesResult(MapNonNullableISaveVoxelMapFeatures_SaveVoxelMapFeatures(resultInfo.SaveVoxelMapFeatures));
        }

        throw new ArgumentException("SaveVoxelMapFeaturesResultInfo expected.");
    }

    private global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeatures_SaveVoxelMapFeatures MapNonNullableISaveVoxelMapFeatures_SaveVoxelMapFeatures(ResultData data)
    {
        if (data.__typename.Equals("Result", StringComparison.Ordinal))
        {
            // A null Errors becomes a null list here as well.
            return new global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeatures_SaveVoxelMapFeatures_Result(data.Errors?.Select(MapNonNullableISaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors).ToList()!);
        }

        throw new NotSupportedException();
    }

    private global::Fenlevan.Edge.GraphQL.ISaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors MapNonNullableISaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors(ErrorData data)
    {
        if (data.__typename.Equals("Error", StringComparison.Ordinal))
        {
            // The error entry must have both Code and Message, or the mapping throws.
            return new global::Fenlevan.Edge.GraphQL.SaveVoxelMapFeatures_SaveVoxelMapFeatures_Errors_Error(data.Code ?? throw new ArgumentNullException(), data.Message ?? throw new ArgumentNullException());
        }

        throw new NotSupportedException();
    }

    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class UpdateVehicleResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.UpdateVehicleResult>
{
    global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IUpdateVehicleResult);

    public global::Fenlevan.Edge.GraphQL.UpdateVehicleResult Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot = null)
    {
        if (dataInfo is UpdateVehicleResultInfo resultInfo)
        {
            // Any info other than UpdateVehicleResultInfo is rejected.
            return new global::Fenlevan.Edge.GraphQL.UpdateVehicleResult(MapNonNullableIUpdateVehicle_UpdateVehicle(resultInfo.UpdateVehicle));
        }

        throw new ArgumentException("UpdateVehicleResultInfo expected.");
    }

    private global::Fenlevan.Edge.GraphQL.IUpdateVehicle_UpdateVehicle MapNonNullableIUpdateVehicle_UpdateVehicle(ResultData data)
    {
        if (data.__typename.Equals("Result", StringComparison.Ordinal))
        {
            // The same rules apply: only the "Result" typename is accepted, and a null Errors
            // gives a null list.
            return new global::Fenlevan.Edge.GraphQL.UpdateVehicle_UpdateVehicle_Result(data.Errors?.Select(MapNonNullableIUpdateVehicle_UpdateVehicle_Errors).ToList()!);
        }

        throw new NotSupportedException();
    }

    private global::Fenlevan.Edge.GraphQL.IUpdateVehicle_UpdateVehicle_Errors MapNonNullableIUpdateVehicle_UpdateVehicle_Errors(ErrorData data)
    {
        if (data.__typename.Equals("Error", StringComparison.Ordinal))
        {
            // Each error is rebuilt from Code and Message only; other fields on ErrorData are not
            // carried over.
            return new global::Fenlevan.Edge.GraphQL.UpdateVehicle_UpdateVehicle_Errors_Error(data.Code ?? throw new ArgumentNullException(), data.Message ?? throw new ArgumentNullException());
        }

        throw new NotSupportedException();
    }

    /// <summary>
    /// Forwards the snapshot unchanged, though the typed Create ignores it.
    /// </summary>
    object global::StrawberryShake.IOperationResultDataFactory.Create(global::StrawberryShake.IOperationResultDataInfo dataInfo, global::StrawberryShake.IEntityStoreSnapshot? snapshot) => Create(dataInfo, snapshot);
}
