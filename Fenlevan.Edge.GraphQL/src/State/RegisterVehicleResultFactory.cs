/*
 * RegisterVehicleResultFactory turns a RegisterVehicleResultInfo holding raw response data into
 * the typed RegisterVehicleResult object tree. Create checks the info type, then maps the
 * top-level payload, whose optional Value (a client id and secret) and optional Errors list are
 * each mapped by their own helper. Every mapper selects its output type by matching __typename
 * with an ordinal comparison. An unexpected type name raises NotSupportedException, and a missing
 * required string raises ArgumentNullException. The factory has no fields, so its result depends
 * only on the info passed in.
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
    public class RegisterVehicleResultFactory : global::StrawberryShake.IOperationResultDataFactory<global::Fenlevan.Edge.GraphQL.RegisterVehicleResult>
    {
        public RegisterVehicleResultFactory()
        {
        }

        /// <summary>
        /// ResultType reports the interface IRegisterVehicleResult, even though the typed Create
        /// returns the concrete class.
        /// </summary>
        global::System.Type global::StrawberryShake.IOperationResultDataFactory.ResultType => typeof(global::Fenlevan.Edge.GraphQL.IRegisterVehicleResult);

        /// <summary>
        /// The snapshot argument is not read here; the result is built only from dataInfo.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.RegisterVehicleResult Create(
            global::StrawberryShake.IOperationResultDataInfo dataInfo,
            global::StrawberryShake.IEntityStoreSnapshot snapshot = null)
        {
            // A dataInfo of any other type, including null, fails this pattern match and reaches
            // the ArgumentException below.
            if (dataInfo is Fenlevan.Edge.GraphQL.State.RegisterVehicleResultInfo resultInfo)
            {
                return new RegisterVehicleResult(
                MapNonNullableIRegisterVehicle_RegisterVehicle(resultInfo.RegisterVehicle));
            }

            throw new System.ArgumentException("RegisterVehicleResultInfo expected.");
        }

        /// <summary>
        /// The payload is treated as required: data is dereferenced without a null check.
        /// </summary>
        private Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle MapNonNullableIRegisterVehicle_RegisterVehicle(
            Fenlevan.Edge.GraphQL.State.ResultOfHubRegistrationResultData data)
        {
            Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle field = default!;

            // The ordinal comparison is exact and case sensitive, so
            // "resultOfHubRegistrationResult" would not match.
            if (data.__typename.Equals("ResultOfHubRegistrationResult", global::System.StringComparison.Ordinal))
            {
                field = new Fenlevan.Edge.GraphQL.RegisterVehicle_RegisterVehicle_ResultOfHubRegistrationResult(MapIRegisterVehicle_RegisterVehicle_Value(data.Value),MapIRegisterVehicle_RegisterVehicle_ErrorsNonNullableArray(data.Errors));
            }
            else
            {
                throw new global::System.NotSupportedException();
            }
            return field;
        }

        private Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle_Value? MapIRegisterVehicle_RegisterVehicle_Value(
            Fenlevan.Edge.GraphQL.State.HubRegistrationResultData data)
        {
            // A null Value maps to null rather than throwing, unlike the required payload above.
            if (data is null)
            {
                return null;
            }

            Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle_Value field = default!;

            if (data?.__typename.Equals("HubRegistrationResult", global::System.StringComparison.Ordinal)==true)
            {
                // Both ClientId and ClientSecret must be present; if either is null, the mapping
                // throws and no value object is built.
                field = new Fenlevan.Edge.GraphQL.RegisterVehicle_RegisterVehicle_Value_HubRegistrationResult(
                data.ClientId ?? throw new global::System.ArgumentNullException(),
                data.ClientSecret ?? throw new global::System.ArgumentNullException());
            }
            else
            {
                throw new global::System.NotSupportedException();
            }
            return field;
        }

        private IReadOnlyList<Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle_Errors>? MapIRegisterVehicle_RegisterVehicle_ErrorsNonNullableArray(
            IReadOnlyList<Fenlevan.Edge.GraphQL.State.ErrorData>? list)
        {
            // A null list stays null, which stays distinguishable from an empty list: a list with
            // Count 0 becomes an empty List.
            if (list is null)
            {
                return null;
            }

            // The array is sized to the input count and filled by index, so order is kept: three
            // ErrorData entries give three errors in the same positions.
            Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle_Errors[] new_list = new Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle_Errors[list.Count];
            for (var i = 0; i < list.Count; i++)
            {
                new_list[i] = MapNonNullableIRegisterVehicle_RegisterVehicle_Errors(list[i]);
            }
            return new global::System.Collections.Generic.List<IRegisterVehicle_RegisterVehicle_Errors>(new_list);
        }

        /// <summary>
        /// Each list element is required; a null element would be dereferenced when its __typename
        /// is read.
        /// </summary>
        private Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle_Errors MapNonNullableIRegisterVehicle_RegisterVehicle_Errors(
            Fenlevan.Edge.GraphQL.State.ErrorData data)
        {
            Fenlevan.Edge.GraphQL.IRegisterVehicle_RegisterVehicle_Errors field = default!;

            if (data.__typename.Equals("Error", global::System.StringComparison.Ordinal))
            {
                // Code and Message are both required strings for each error.
                field = new Fenlevan.Edge.GraphQL.RegisterVehicle_RegisterVehicle_Errors_Error(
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
        /// The non-generic interface entry point forwards to the typed Create and returns its
        /// result as object.
        /// </summary>
        object global::StrawberryShake.IOperationResultDataFactory.Create(
            global::StrawberryShake.IOperationResultDataInfo dataInfo,
            global::StrawberryShake.IEntityStoreSnapshot snapshot) =>
            Create(dataInfo, snapshot);
    }
}
