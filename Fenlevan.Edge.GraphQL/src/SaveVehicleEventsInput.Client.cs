/*
 * Wraps a list of vehicle event inputs and an isHistoric flag as an immutable GraphQL input
 * record, tracking for each field whether an initializer assigned it. The flags surface through
 * the explicit ISaveVehicleEventsInputInfo members, while Equals, GetHashCode and ToString work on
 * the public values only. Equality compares the list element by element through
 * ComparisonHelper.SequenceEqual rather than by reference, and the hash folds in every element. As
 * a result, two records holding separate but equal lists agree on both.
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
    public record SaveVehicleEventsInput
        : global::Fenlevan.Edge.GraphQL.State.ISaveVehicleEventsInputInfo
        , global::System.IEquatable<SaveVehicleEventsInput>
    {
        /// <summary>
        /// Each field pairs a value with a flag that only its init accessor sets. The flag is what
        /// tells an explicit false or null apart from an omitted field.
        /// </summary>
        private bool _value_isHistoric;
        private bool _set_isHistoric;
        private global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleEventInput> _value_vehicleEvents;
        private bool _set_vehicleEvents;

        protected virtual global::System.Type EqualityContract
            => typeof(global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput);

        /// <inheritdoc />
        public virtual bool Equals(SaveVehicleEventsInput? other)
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

            // Lists are compared by content through ComparisonHelper.SequenceEqual, so the two
            // list instances need not be the same object.
            return object.Equals(IsHistoric, other.IsHistoric)
                && StrawberryShake.Internal.ComparisonHelper.SequenceEqual(VehicleEvents, other.VehicleEvents);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var __hash = 5;
            __hash ^= 397 * IsHistoric.GetHashCode();

            // Each element's hash is multiplied by 397 and XORed in. For an empty list, the result
            // is the seed 5 combined with the IsHistoric term alone.
            foreach (var __item in VehicleEvents)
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
                // Assigning IsHistoric = false still marks the field as set, so IsIsHistoricSet
                // distinguishes it from an omitted value.
                _set_isHistoric = true;
                _value_isHistoric = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the isHistoric field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.ISaveVehicleEventsInputInfo.IsIsHistoricSet
            => _set_isHistoric;

        /// <summary>
        /// Gets the vehicleEvents field.
        /// </summary>
        public global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleEventInput> VehicleEvents
        {
            get => _value_vehicleEvents;

            init
            {
                _set_vehicleEvents = true;
                _value_vehicleEvents = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the vehicleEvents field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.ISaveVehicleEventsInputInfo.IsVehicleEventsSet
            => _set_vehicleEvents;

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append(nameof(SaveVehicleEventsInput));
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
            builder.Append(IsHistoric.ToString());
            builder.Append(", ");
            builder.Append(nameof(VehicleEvents));
            builder.Append(" = ");
            // Append(object) writes the list's own ToString, which for arrays and List<T> is the
            // type name rather than the events. It writes nothing for a null list.
            builder.Append(VehicleEvents);
            return true;
        }

        /// <inheritdoc />
        protected SaveVehicleEventsInput(global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput original)
        {
            _value_isHistoric = original._value_isHistoric;
            _set_isHistoric = original._set_isHistoric;
            // Only the list reference is copied, so a `with` copy shares the same list instance as
            // the original.
            _value_vehicleEvents = original._value_vehicleEvents;
            _set_vehicleEvents = original._set_vehicleEvents;
        }

        /// <summary>
        /// Initializes a new instance of type <see cref="global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput" />.
        /// </summary>
        public SaveVehicleEventsInput()
        {
        }
    }
}
