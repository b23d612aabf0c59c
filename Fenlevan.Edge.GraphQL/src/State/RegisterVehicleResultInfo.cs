/*
 * RegisterVehicleResultInfo carries the raw RegisterVehicle payload from the response until the
 * result factory maps it. It refers to no entity-store entries: EntityIds is always empty and
 * Version is always 0.
 */
#nullable enable

using System.Collections.Generic;
using System;
using StrawberryShake;

namespace Fenlevan.Edge.GraphQL.State
{
    /// <summary>
    /// A result info instance holds all information that that is required to
    /// create a result instance.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class RegisterVehicleResultInfo
        : global::StrawberryShake.IOperationResultDataInfo
    {
        public RegisterVehicleResultInfo(
            Fenlevan.Edge.GraphQL.State.ResultOfHubRegistrationResultData registerVehicle)
        {
            RegisterVehicle = registerVehicle;
        }

        public Fenlevan.Edge.GraphQL.State.ResultOfHubRegistrationResultData RegisterVehicle { get; }

        public IReadOnlyCollection<global::StrawberryShake.EntityId> EntityIds => Array.Empty<global::StrawberryShake.EntityId>();
        public ulong Version => 0;

        /// <summary>
        /// The version argument is ignored; the copy shares the same payload and still reports 0.
        /// </summary>
        public global::StrawberryShake.IOperationResultDataInfo WithVersion(
            ulong version) =>
            new Fenlevan.Edge.GraphQL.State.RegisterVehicleResultInfo(
            RegisterVehicle);
    }
}
