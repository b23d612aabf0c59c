/*
 * Carries a batch of vehicle telemetry inputs plus an isHistoric flag as an immutable GraphQL
 * input record, in which every field also records whether it was assigned. The
 * ISaveVehicleTelemetryInputInfo members read those flags; nothing else in the type consults them.
 * Equals and GetHashCode treat the telemetry list as a sequence, comparing and hashing each
 * element, so equality depends on the list's contents rather than on which list object is held.
 * ToString builds a one-line summary through PrintMembers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using Fenlevan.Edge.GraphQL.State;
using StrawberryShake.Internal;

namespace Fenlevan.Edge.GraphQL
{
    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record SaveVehicleTelemetryInput
        : global::Fenlevan.Edge.GraphQL.State.ISaveVehicleTelemetryInputInfo
        , global::System.IEquatable<SaveVehicleTelemetryInput>
    {
        /// <summary>
        /// Each field has a value and a set flag, and the flag becomes true only inside the init
        /// accessor.
        /// </summary>
        private bool _value_isHistoric;
        private bool _set_isHistoric;
        private global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleTelemetryInput> _value_vehicleTelemetry;
        private bool _set_vehicleTelemetry;

        protected virtual global::System.Type EqualityContract
            => typeof(global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput);

        /// <inheritdoc />
        public virtual bool Equals(SaveVehicleTelemetryInput? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other.GetType() != GetType())
            {
                return false;
            }

            // ComparisonHelper.SequenceEqual compares the two telemetry lists item by item, so
            // separately built but equal lists match.
            return object.Equals(IsHistoric, other.IsHistoric)
                && StrawberryShake.Internal.ComparisonHelper.SequenceEqual(VehicleTelemetry, other.VehicleTelemetry);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Starts from a seed of 5, then XORs in 397 times a hash for each term: first
            // IsHistoric, then each telemetry item in list order.
            var __hash = 5;
            __hash ^= 397 * IsHistoric.GetHashCode();

            foreach (var __item in VehicleTelemetry)
            {
                __hash ^= 397 * __item.GetHashCode();
            }
            return __hash;
        }

        /// <summary>
        /// Gets the isHistoric field.
        /// </summary>
        public bool IsHistoric
        {
            get => _value_isHistoric;

            init
            {
                _set_isHistoric = true;
                _value_isHistoric = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the isHistoric field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.ISaveVehicleTelemetryInputInfo.IsIsHistoricSet
            => _set_isHistoric;

        /// <summary>
        /// Gets the vehicleTelemetry field.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleTelemetryInput> VehicleTelemetry
        {
            get => _value_vehicleTelemetry;

            init
            {
                // Any initializer assignment marks the field as set for IsVehicleTelemetrySet,
                // including one that supplies an empty list.
                _set_vehicleTelemetry = true;
                _value_vehicleTelemetry = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the vehicleTelemetry field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.ISaveVehicleTelemetryInputInfo.IsVehicleTelemetrySet
            => _set_vehicleTelemetry;

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append(nameof(SaveVehicleTelemetryInput));
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append(nameof(IsHistoric));
            builder.Append(" = ");
            // bool.ToString prints True or False, capitalized.
            builder.Append(IsHistoric.ToString());
            builder.Append(", ");
            builder.Append(nameof(VehicleTelemetry));
            builder.Append(" = ");
            // The list goes through Append(object), so its own ToString text appears rather than
            // the telemetry items, and a null list adds nothing.
            builder.Append(VehicleTelemetry);
            return true;
        }

        /// <inheritdoc />
        protected SaveVehicleTelemetryInput(global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput original)
        {
            _value_isHistoric = original._value_isHistoric;
            _set_isHistoric = original._set_isHistoric;
            // The copy shares the original's list reference. The set flags travel with the values,
            // so a `with` copy keeps the same assigned state.
            _value_vehicleTelemetry = original._value_vehicleTelemetry;
            _set_vehicleTelemetry = original._set_vehicleTelemetry;
        }

        /// <summary>
        /// Initializes a new instance of type <see cref="global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput" />.
        /// </summary>
        public SaveVehicleTelemetryInput()
        {
        }
    }
}
