/*
 * SaveVehicleEventsResultFactory maps a SaveVehicleEventsResultInfo into a typed
 * SaveVehicleEventsResult. The payload has type name "Result" and carries only an optional Errors
 * list, whose entries are mapped one by one into error objects with a code and a message. Type
 * names are matched by ordinal comparison, and an unknown name raises NotSupportedException. The
 * factory has no fields and does not read the snapshot.
 */
#nullable enable

using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;
using StrawberryShake;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL.State
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVehicleEventsResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.SaveVehicleEventsResult>
    {
        public SaveVehicleEventsResultFactory()
        {
        }

        /// <summary>
        /// ResultType names the interface ISaveVehicleEventsResult, while Create returns the
        /// concrete class.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.ISaveVehicleEventsResult);

        public global::Fenlevan.Edge.GraphQL.SaveVehicleEventsResult Create(
            global::StrawberryShake.IOperationResultDataInfo dataInfo,
            global::StrawberryShake.IEntityStoreSnapshot snapshot = null)
        {
            // Any other info type, or null, falls through to the ArgumentException.
            if (dataInfo is Fenlevan.Edge.GraphQL.State.SaveVehicleEventsResultInfo resultInfo)
            {
                return new SaveVehicleEventsResult(
                MapNonNullableISaveVehicleEvents_SaveVehicleEvents(resultInfo.SaveVehicleEvents));
            }

            throw new System.ArgumentException("SaveVehicleEventsResultInfo expected.");
        }

        /// <summary>
        /// The payload is required and is dereferenced without a null check.
        /// </summary>
        private Fenlevan.Edge.GraphQL.ISaveVehicleEvents_SaveVehicleEvents MapNonNullableISaveVehicleEvents_SaveVehicleEvents(
            Fenlevan.Edge.GraphQL.State.ResultData data)
        {
            Fenlevan.Edge.GraphQL.ISaveVehicleEvents_SaveVehicleEvents field = default!;

            if (data.__typename.Equals("Result", global::System.StringComparison.Ordinal))
            {
                // The result wraps only the mapped errors; with no errors returned, this holds
                // null or an empty list depending on the input.
                field = new Fenlevan.Edge.GraphQL.SaveVehicleEvents_SaveVehicleEvents_Result(MapISaveVehicleEvents_SaveVehicleEvents_ErrorsNonNullableArray(data.Errors));
            }
            else
            {
                throw new global::System.NotSupportedException();
            }
            return field;
        }

        private IReadOnlyList<Fenlevan.Edge.GraphQL.ISaveVehicleEvents_SaveVehicleEvents_Errors>? MapISaveVehicleEvents_SaveVehicleEvents_ErrorsNonNullableArray(
            IReadOnlyList<Fenlevan.Edge.GraphQL.State.ErrorData>? list)
        {
            // A null list maps to null, while an empty list maps to an empty List.
            if (list is null)
            {
                return null;
            }

            // Elements are mapped by index into an array of the same length, so two incoming
            // errors give two outgoing errors in the same order.
            Fenlevan.Edge.GraphQL.ISaveVehicleEvents_SaveVehicleEvents_Errors[] new_list = new Fenlevan.Edge.GraphQL.ISaveVehicleEvents_SaveVehicleEvents_Errors[list.Count];
            for (var i = 0; i < list.Count; i++)
            {
                new_list[i] = MapNonNullableISaveVehicleEvents_SaveVehicleEvents_Errors(list[i]);
            }
            return new global::System.Collections.Generic.List<ISaveVehicleEvents_SaveVehicleEvents_Errors>(new_list);
        }

        private Fenlevan.Edge.GraphQL.ISaveVehicleEvents_SaveVehicleEvents_Errors MapNonNullableISaveVehicleEvents_SaveVehicleEvents_Errors(
            Fenlevan.Edge.GraphQL.State.ErrorData data)
        {
            Fenlevan.Edge.GraphQL.ISaveVehicleEvents_SaveVehicleEvents_Errors field = default!;

            // Only the exact type name "Error" is accepted for list entries.
            if (data.__typename.Equals("Error", global::System.StringComparison.Ordinal))
            {
                // A null Code or Message throws ArgumentNullException, which aborts mapping of the
                // whole result.
                field = new Fenlevan.Edge.GraphQL.SaveVehicleEvents_SaveVehicleEvents_Errors_Error(
                data.Code ?? throw new global::System.ArgumentNullException(),
                data.Message ?? throw new global::System.ArgumentNullException());
            }
            else
            {
                throw new global::System.NotSupportedException();
            }
            return field;
        }

        /// <summary>
        /// This is the untyped interface entry point, which forwards to the typed Create.
        /// </summary>
        object global::StrawberryShake.IOperationResultDataFactory.Create(
            global::StrawberryShake.IOperationResultDataInfo dataInfo,
            global::StrawberryShake.IEntityStoreSnapshot snapshot) =>
            Create(dataInfo, snapshot);
    }
}
