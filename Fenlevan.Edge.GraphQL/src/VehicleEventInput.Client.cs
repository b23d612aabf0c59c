/*
 * Describes one vehicle event as an immutable GraphQL input record: an id, a timestamp, an event
 * type, an optional correlation key, optional translation and rotation, and optional JSON
 * properties. Each field keeps a set flag raised by its init accessor and read through the
 * explicit IVehicleEventInputInfo members, which lets callers tell an omitted optional field from
 * one explicitly set to null. Equals compares each field by a rule matched to its kind, with a
 * both-null check for nullables and references, and GetHashCode skips null fields. The rotation is
 * a QuaternionInput record, so its equality, hashing and printing come from that type.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using Fenlevan.Edge.GraphQL.State;
using StrawberryShake.Internal;

namespace Fenlevan.Edge.GraphQL
{
    [global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public record VehicleEventInput
        : global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo
        , global::System.IEquatable<VehicleEventInput>
    {
        /// <summary>
        /// There are seven fields, each stored as a value and a set flag. Value-type fields such as
        /// Id read as Guid.Empty when never assigned, so only the flag shows whether they were
        /// supplied.
        /// </summary>
        private global::System.Guid _value_id;
        private bool _set_id;
        private global::System.DateTime _value_occurredAt;
        private bool _set_occurredAt;
        private global::Fenlevan.Edge.GraphQL.VehicleEventType _value_eventType;
        private bool _set_eventType;
        private global::System.Nullable<System.Guid> _value_correlationKey;
        private bool _set_correlationKey;
        private global::Fenlevan.Edge.GraphQL.Vector3Input _value_positionTranslation;
        private bool _set_positionTranslation;

        /// <summary>
        /// Holds a QuaternionInput reference; records are reference types, so null means no
        /// rotation.
        /// </summary>
        private global::Fenlevan.Edge.GraphQL.QuaternionInput _value_positionRotation;
        private bool _set_positionRotation;

        /// <summary>
        /// JsonElement is wrapped in Nullable so the property can be absent, while the flag
        /// separately records whether null was assigned on purpose.
        /// </summary>
        private global::System.Nullable<System.Text.Json.JsonElement> _value_properties;
        private bool _set_properties;

        protected virtual global::System.Type EqualityContract
            => typeof(global::Fenlevan.Edge.GraphQL.VehicleEventInput);

        /// <inheritdoc />
        public virtual bool Equals(VehicleEventInput? other)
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

            // DateTime.Equals compares ticks only, so the same clock time with Utc and Local kinds
            // counts as equal. For the nullable and reference fields, both null counts as equal;
            // otherwise this side must be non-null and its own Equals decides, so null against a
            // value gives false. For example, a null CorrelationKey against Guid.Empty has
            // HasValue false on one side only, which yields false. object.Equals turns an absent
            // JsonElement into null, so two absent Properties compare equal.
            return Id.Equals(other.Id)
                && OccurredAt.Equals(other.OccurredAt)
                && EventType.Equals(other.EventType)
                && ((!CorrelationKey.HasValue && !other.CorrelationKey.HasValue) || CorrelationKey.HasValue && CorrelationKey.Equals(other.CorrelationKey))
                && ((PositionTranslation is null && other.PositionTranslation is null) || PositionTranslation is not null && PositionTranslation.Equals(other.PositionTranslation))
                && ((PositionRotation is null && other.PositionRotation is null) || PositionRotation is not null && PositionRotation.Equals(other.PositionRotation))
                && object.Equals(Properties, other.Properties);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Starts from a seed of 5, then XORs in 397 times each field's hash. Id, OccurredAt
            // and EventType always contribute.
            var __hash = 5;
            __hash ^= 397 * Id.GetHashCode();
            __hash ^= 397 * OccurredAt.GetHashCode();
            __hash ^= 397 * EventType.GetHashCode();

            // The default for Guid? is null, so a null key is skipped while Guid.Empty is still
            // hashed.
            if (CorrelationKey != default)
            {
                __hash ^= 397 * CorrelationKey.GetHashCode();
            }

            // Skips a null translation; otherwise Vector3Input's own hash is folded in.
            if (PositionTranslation != default)
            {
                __hash ^= 397 * PositionTranslation.GetHashCode();
            }

            // Skips a null rotation; otherwise the QuaternionInput hash of its four components is
            // folded in.
            if (PositionRotation != default)
            {
                __hash ^= 397 * PositionRotation.GetHashCode();
            }

            // Compares the Nullable<JsonElement> with null, so only a present element is hashed.
            if (Properties != null)
            {
                __hash ^= 397 * Properties.GetHashCode();
            }
            return __hash;
        }

        /// <summary>
        /// Gets the id field.
        /// </summary>
        public global::System.Guid Id
        {
            get => _value_id;

            init
            {
                // Setting Id to Guid.Empty still raises the flag, which is how IsIdSet separates
                // an explicit empty id from an omitted one.
                _set_id = true;
                _value_id = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the id field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo.IsIdSet
            => _set_id;

        /// <summary>
        /// Gets the occurredAt field.
        /// </summary>
        public global::System.DateTime OccurredAt
        {
            get => _value_occurredAt;

            init
            {
                _set_occurredAt = true;
                _value_occurredAt = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the occurredAt field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo.IsOccurredAtSet
            => _set_occurredAt;

        /// <summary>
        /// Gets the eventType field.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.VehicleEventType EventType
        {
            get => _value_eventType;

            init
            {
                _set_eventType = true;
                _value_eventType = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the eventType field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo.IsEventTypeSet
            => _set_eventType;

        /// <summary>
        /// Gets the correlationKey field.
        /// </summary>
        public global::System.Nullable<System.Guid> CorrelationKey
        {
            get => _value_correlationKey;

            init
            {
                // Assigning null here marks the key as set even though HasValue is false, so an
                // explicit null and an omitted key stay distinguishable.
                _set_correlationKey = true;
                _value_correlationKey = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the correlationKey field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo.IsCorrelationKeySet
            => _set_correlationKey;

        /// <summary>
        /// Gets the positionTranslation field.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.Vector3Input PositionTranslation
        {
            get => _value_positionTranslation;

            init
            {
                _set_positionTranslation = true;
                _value_positionTranslation = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the positionTranslation field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo.IsPositionTranslationSet
            => _set_positionTranslation;

        /// <summary>
        /// Gets the positionRotation field.
        /// </summary>
        public global::Fenlevan.Edge.GraphQL.QuaternionInput PositionRotation
        {
            get => _value_positionRotation;

            init
            {
                // A `with` expression that changes the rotation raises this flag on the copy. The
                // QuaternionInput object itself is stored as given, not duplicated.
                _set_positionRotation = true;
                _value_positionRotation = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the positionRotation field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo.IsPositionRotationSet
            => _set_positionRotation;

        /// <summary>
        /// Gets the properties field.
        /// </summary>
        public global::System.Nullable<System.Text.Json.JsonElement> Properties
        {
            get => _value_properties;

            init
            {
                _set_properties = true;
                _value_properties = value;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the properties field was set.
        /// </summary>
        bool global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo.IsPropertiesSet
            => _set_properties;

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append(nameof(VehicleEventInput));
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
            // Guards the nested printing below: PositionRotation's text comes from
            // QuaternionInput.ToString, which runs its own PrintMembers.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append(nameof(Id));
            builder.Append(" = ");
            builder.Append(Id.ToString());
            builder.Append(", ");
            builder.Append(nameof(OccurredAt));
            builder.Append(" = ");
            builder.Append(OccurredAt.ToString());
            builder.Append(", ");
            builder.Append(nameof(EventType));
            builder.Append(" = ");
            builder.Append(EventType.ToString());
            builder.Append(", ");
            builder.Append(nameof(CorrelationKey));
            builder.Append(" = ");
            // Nullable<Guid>.ToString prints an empty string when no key is present, so the output
            // reads "CorrelationKey = , PositionTranslation = ...".
            builder.Append(CorrelationKey.ToString());
            builder.Append(", ");
            builder.Append(nameof(PositionTranslation));
            builder.Append(" = ");
            // Append(object) calls the nested object's ToString and writes nothing for null.
            builder.Append(PositionTranslation);
            builder.Append(", ");
            builder.Append(nameof(PositionRotation));
            builder.Append(" = ");
            builder.Append(PositionRotation);
            builder.Append(", ");
            builder.Append(nameof(Properties));
            builder.Append(" = ");
            // This is empty when Properties has no value; otherwise JsonElement.ToString supplies
            // the text.
            builder.Append(Properties.ToString());
            return true;
        }

        /// <inheritdoc />
        protected VehicleEventInput(global::Fenlevan.Edge.GraphQL.VehicleEventInput original)
        {
            // Copies all seven value/flag pairs so that a `with` copy reports the same set fields.
            // The translation and rotation objects are shared with the original, not cloned.
            _value_id = original._value_id;
            _set_id = original._set_id;
            _value_occurredAt = original._value_occurredAt;
            _set_occurredAt = original._set_occurredAt;
            _value_eventType = original._value_eventType;
            _set_eventType = original._set_eventType;
            _value_correlationKey = original._value_correlationKey;
            _set_correlationKey = original._set_correlationKey;
            _value_positionTranslation = original._value_positionTranslation;
            _set_positionTranslation = original._set_positionTranslation;
            _value_positionRotation = original._value_positionRotation;
            _set_positionRotation = original._set_positionRotation;
            _value_properties = original._value_properties;
            _set_properties = original._set_properties;
        }

        /// <summary>
        /// Initializes a new instance of type <see cref="global::Fenlevan.Edge.GraphQL.VehicleEventInput" />.
        /// </summary>
        public VehicleEventInput()
        {
        }
    }
}
