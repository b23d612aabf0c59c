/*
 * Turns the runtime input objects for saving vehicle events and vehicle telemetry into ordered
 * lists of name/value pairs for the GraphQL variables. Each formatter needs Initialize to run
 * first, because it resolves its per-field formatters from the serializer resolver by GraphQL type
 * name. Format then requires the value to be both the input class and its matching Info interface.
 * It emits only the fields whose Is...Set flag is true. List fields pass each element to the
 * element formatter found under "VehicleEventInput" or "VehicleTelemetryInput", the names the
 * element formatters report as TypeName.
 */
using StrawberryShake;
using StrawberryShake.Json;
using StrawberryShake.Json.Serialization;
using StrawberryShake.Serialization;
using StrawberryShake.Transport;
using StrawberryShake.Transport.Http;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Fenlevan.Edge.GraphQL
{
    /// <summary>
    /// Formats a SaveVehicleEventsInput into "isHistoric" and "vehicleEvents" entries, delegating
    /// each event to the formatter resolved for VehicleEventInput.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVehicleEventsInputInputValueFormatter
        : global::StrawberryShake.Serialization.IInputObjectFormatter
    {
        /// <summary>
        /// Both fields stay null until Initialize assigns them, so Format called earlier fails as
        /// soon as a set field is formatted.
        /// </summary>
        private global::StrawberryShake.Serialization.IInputValueFormatter _booleanFormatter = default!;
        private global::StrawberryShake.Serialization.IInputValueFormatter _vehicleEventInputFormatter = default!;

        public string TypeName => "SaveVehicleEventsInput";

        /// <summary>
        /// Looks up the formatters once by GraphQL type name and caches them for every later Format
        /// call.
        /// </summary>
        public void Initialize(global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _booleanFormatter = serializerResolver.GetInputValueFormatter("Boolean");
            _vehicleEventInputFormatter = serializerResolver.GetInputValueFormatter("VehicleEventInput");
        }

        public object? Format(object? runtimeValue)
        {
            // A null input object passes through as null rather than as an empty field list.
            if (runtimeValue is null)
            {
                return null;
            }

            // Both patterns must match: the class supplies the values and the Info interface
            // supplies the set flags, so an object lacking either throws.
            if (runtimeValue is not global::Fenlevan.Edge.GraphQL.SaveVehicleEventsInput runtimeInput ||
                runtimeValue is not global::Fenlevan.Edge.GraphQL.State.ISaveVehicleEventsInputInfo inputInfo)
            {
                throw new ArgumentException(nameof(runtimeValue));
            }

            // The entry order follows the order of the checks below, and an unset field is left
            // out rather than written as null.
            var serialized = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, object?>>();
            // An IsHistoric of false that was explicitly set produces ("isHistoric", formatted
            // false), while an unset one produces no key at all.
            if (inputInfo.IsIsHistoricSet)
            {
                serialized.Add(new("isHistoric", FormatIsHistoric(runtimeInput.IsHistoric)));
            }

            if (inputInfo.IsVehicleEventsSet)
            {
                serialized.Add(new("vehicleEvents", FormatVehicleEvents(runtimeInput.VehicleEvents)));
            }

            return serialized;
        }

        private object? FormatIsHistoric(bool input)
        {
            return _booleanFormatter.Format(input);
        }

        /// <summary>
        /// Here the list is required: a null list or a null element throws instead of being sent as
        /// null.
        /// </summary>
        private object? FormatVehicleEvents(global::System.Collections.Generic.IReadOnlyList<VehicleEventInput> input)
        {
            if (input is null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            // The output keeps the input order, so two events become a two-item list whose items
            // are the key/value lists built by the VehicleEventInput formatter.
            var root = new global::System.Collections.Generic.List<object?>();

            foreach (var rootElm in input)
            {
                if (rootElm is null)
                {
                    throw new ArgumentNullException("input_elm");
                }

                root.Add(_vehicleEventInputFormatter.Format(rootElm));
            }

            return root;
        }
    }

    /// <summary>
    /// Formats one VehicleEventInput into up to seven named entries, each routed to the scalar or
    /// input formatter for its GraphQL type.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class VehicleEventInputInputValueFormatter
        : global::StrawberryShake.Serialization.IInputObjectFormatter
    {
        /// <summary>
        /// The UUID formatter is shared by the required id field and the optional correlationKey
        /// field.
        /// </summary>
        private global::StrawberryShake.Serialization.IInputValueFormatter _uUIDFormatter = default!;
        private global::StrawberryShake.Serialization.IInputValueFormatter _dateTimeFormatter = default!;
        private global::StrawberryShake.Serialization.IInputValueFormatter _vehicleEventTypeFormatter = default!;
        private global::StrawberryShake.Serialization.IInputValueFormatter _vector3InputFormatter = default!;
        private global::StrawberryShake.Serialization.IInputValueFormatter _quaternionInputFormatter = default!;
        private global::StrawberryShake.Serialization.IInputValueFormatter _anyFormatter = default!;

        public string TypeName => "VehicleEventInput";

        /// <summary>
        /// All six formatters must resolve before Format runs; nested inputs such as Vector3Input
        /// and QuaternionInput are themselves looked up through the resolver.
        /// </summary>
        public void Initialize(global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _uUIDFormatter = serializerResolver.GetInputValueFormatter("UUID");
            _dateTimeFormatter = serializerResolver.GetInputValueFormatter("DateTime");
            _vehicleEventTypeFormatter = serializerResolver.GetInputValueFormatter("VehicleEventType");
            _vector3InputFormatter = serializerResolver.GetInputValueFormatter("Vector3Input");
            _quaternionInputFormatter = serializerResolver.GetInputValueFormatter("QuaternionInput");
            _anyFormatter = serializerResolver.GetInputValueFormatter("Any");
        }

        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }

            // As in the events formatter, the Info interface is what tells an explicitly set field
            // apart from one left at its default.
            if (runtimeValue is not global::Fenlevan.Edge.GraphQL.VehicleEventInput runtimeInput ||
                runtimeValue is not global::Fenlevan.Edge.GraphQL.State.IVehicleEventInputInfo inputInfo)
            {
                throw new ArgumentException(nameof(runtimeValue));
            }

            // Only flagged fields are added, so an event with just id and eventType set serializes
            // to a two-entry list in that order.
            var serialized = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, object?>>();
            if (inputInfo.IsIdSet)
            {
                serialized.Add(new("id", FormatId(runtimeInput.Id)));
            }

            if (inputInfo.IsOccurredAtSet)
            {
                serialized.Add(new("occurredAt", FormatOccurredAt(runtimeInput.OccurredAt)));
            }

            if (inputInfo.IsEventTypeSet)
            {
                serialized.Add(new("eventType", FormatEventType(runtimeInput.EventType)));
            }

            if (inputInfo.IsCorrelationKeySet)
            {
                serialized.Add(new("correlationKey", FormatCorrelationKey(runtimeInput.CorrelationKey)));
            }

            if (inputInfo.IsPositionTranslationSet)
            {
                serialized.Add(new("positionTranslation", FormatPositionTranslation(runtimeInput.PositionTranslation)));
            }

            if (inputInfo.IsPositionRotationSet)
            {
                serialized.Add(new("positionRotation", FormatPositionRotation(runtimeInput.PositionRotation)));
            }

            if (inputInfo.IsPropertiesSet)
            {
                serialized.Add(new("properties", FormatProperties(runtimeInput.Properties)));
            }

            return serialized;
        }

        /// <summary>
        /// Id, occurredAt and eventType are non-nullable, so whenever their flag is set their value
        /// always reaches the formatter.
        /// </summary>
        private object? FormatId(global::System.Guid input)
        {
            return _uUIDFormatter.Format(input);
        }

        private object? FormatOccurredAt(global::System.DateTime input)
        {
            return _dateTimeFormatter.Format(input);
        }

        private object? FormatEventType(VehicleEventType input)
        {
            return _vehicleEventTypeFormatter.Format(input);
        }

        /// <summary>
        /// A set but empty correlation key returns null without calling the UUID formatter, so the
        /// variable carries an explicit null; a present value is boxed as its Guid.
        /// </summary>
        private object? FormatCorrelationKey(global::System.Guid? input)
        {
            if (!input.HasValue)
            {
                return input;
            }

            return _uUIDFormatter.Format(input);
        }

        /// <summary>
        /// For the reference-typed inputs, null short-circuits the same way, and a non-null value
        /// is formatted by the resolved input formatter into its own key/value list.
        /// </summary>
        private object? FormatPositionTranslation(Vector3Input? input)
        {
            if (input is null)
            {
                return input;
            }

            return _vector3InputFormatter.Format(input);
        }

        private object? FormatPositionRotation(QuaternionInput? input)
        {
            if (input is null)
            {
                return input;
            }

            return _quaternionInputFormatter.Format(input);
        }

        /// <summary>
        /// Properties accepts arbitrary JSON: a JsonElement that is present goes unchanged to the
        /// Any formatter, and a missing one becomes null.
        /// </summary>
        private object? FormatProperties(global::System.Text.Json.JsonElement? input)
        {
            if (!input.HasValue)
            {
                return input;
            }

            return _anyFormatter.Format(input);
        }
    }

    /// <summary>
    /// Mirrors the events formatter for telemetry, with "vehicleTelemetry" as the list field and
    /// the VehicleTelemetryInput formatter for each element.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("StrawberryShake", "15.1.4.0")]
    public class SaveVehicleTelemetryInputInputValueFormatter
        : global::StrawberryShake.Serialization.IInputObjectFormatter
    {
        private global::StrawberryShake.Serialization.IInputValueFormatter _booleanFormatter = default!;
        private global::StrawberryShake.Serialization.IInputValueFormatter _vehicleTelemetryInputFormatter = default!;

        public string TypeName => "SaveVehicleTelemetryInput";

        public void Initialize(global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _booleanFormatter = serializerResolver.GetInputValueFormatter("Boolean");
            _vehicleTelemetryInputFormatter = serializerResolver.GetInputValueFormatter("VehicleTelemetryInput");
        }

        /// <summary>
        /// Returns null for null input and throws when the value is not both
        /// SaveVehicleTelemetryInput and ISaveVehicleTelemetryInputInfo.
        /// </summary>
        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }

            if (runtimeValue is not global::Fenlevan.Edge.GraphQL.SaveVehicleTelemetryInput runtimeInput ||
                runtimeValue is not global::Fenlevan.Edge.GraphQL.State.ISaveVehicleTelemetryInputInfo inputInfo)
            {
                throw new ArgumentException(nameof(runtimeValue));
            }

            var serialized = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, object?>>();
            if (inputInfo.IsIsHistoricSet)
            {
                serialized.Add(new("isHistoric", FormatIsHistoric(runtimeInput.IsHistoric)));
            }

            if (inputInfo.IsVehicleTelemetrySet)
            {
                serialized.Add(new("vehicleTelemetry", FormatVehicleTelemetry(runtimeInput.VehicleTelemetry)));
            }

            return serialized;
        }

        private object? FormatIsHistoric(bool input)
        {
            return _booleanFormatter.Format(input);
        }

        /// <summary>
        /// When the field is flagged as set, a null telemetry list or any null element throws
        /// ArgumentNullException rather than being sent as null.
        /// </summary>
        private object? FormatVehicleTelemetry(global::System.Collections.Generic.IReadOnlyList<VehicleTelemetryInput> input)
        {
            if (input is null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            var root = new global::System.Collections.Generic.List<object?>();

            foreach (var rootElm in input)
            {
                if (rootElm is null)
                {
                    throw new ArgumentNullException("input_elm");
                }

                // Each element becomes whatever the VehicleTelemetryInput formatter returns, kept
                // at its original position in the list.
                root.Add(_vehicleTelemetryInputFormatter.Format(rootElm));
            }

            return root;
        }
    }
}
