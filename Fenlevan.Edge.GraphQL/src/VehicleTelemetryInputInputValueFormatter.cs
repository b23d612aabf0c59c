using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using StrawberryShake;
using StrawberryShake.Transport.Http;
using StrawberryShake.Serialization;

#nullable enable

namespace Fenlevan.Edge.GraphQL
{
    [System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class VehicleTelemetryInputInputValueFormatter
        : StrawberryShake.Serialization.IInputObjectFormatter
        , StrawberryShake.Serialization.IInputValueFormatter
        , StrawberryShake.Serialization.ISerializer
    {
        private StrawberryShake.Serialization.IInputValueFormatter _uUIDFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _dateTimeFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _stringFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _vector3InputFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _quaternionInputFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _booleanFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _floatFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _vehicleHeadingStateFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _vehicleMotionStateFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _longFormatter;

        public string TypeName { get => "VehicleTelemetryInput"; }

        public void Initialize(StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _uUIDFormatter = serializerResolver.GetInputValueFormatter("UUID");
            _dateTimeFormatter = serializerResolver.GetInputValueFormatter("DateTime");
            _stringFormatter = serializerResolver.GetInputValueFormatter("String");
            _vector3InputFormatter = serializerResolver.GetInputValueFormatter("Vector3Input");
            _quaternionInputFormatter = serializerResolver.GetInputValueFormatter("QuaternionInput");
            _booleanFormatter = serializerResolver.GetInputValueFormatter("Boolean");
            _floatFormatter = serializerResolver.GetInputValueFormatter("Float");
            _vehicleHeadingStateFormatter = serializerResolver.GetInputValueFormatter("VehicleHeadingState");
            _vehicleMotionStateFormatter = serializerResolver.GetInputValueFormatter("VehicleMotionState");
            _longFormatter = serializerResolver.GetInputValueFormatter("Long");
        }

        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }
            if (runtimeValue is not VehicleTelemetryInput input ||
                runtimeValue is not global::Fenlevan.Edge.GraphQL.State.IVehicleTelemetryInputInfo stateInfo)
            {
                throw new ArgumentException("runtimeValue");
            }

            var input_result = new List<KeyValuePair<string, object?>>();

            if (stateInfo.IsIdSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "id", FormatId(input.Id)
                ));
            }

            if (stateInfo.IsTimestampSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "timestamp", FormatTimestamp(input.Timestamp)
                ));
            }

            if (stateInfo.IsDriverUserNameSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "driverUserName", FormatDriverUserName(input.DriverUserName)
                ));
            }

            if (stateInfo.IsPositionTranslationSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "positionTranslation", FormatPositionTranslation(input.PositionTranslation)
                ));
            }

            if (stateInfo.IsPositionRotationSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "positionRotation", FormatPositionRotation(input.PositionRotation)
                ));
            }

            if (stateInfo.IsLocalizedSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "localized", FormatLocalized(input.Localized)
                ));
            }

            if (stateInfo.IsHasLoadSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "hasLoad", FormatHasLoad(input.HasLoad)
                ));
            }

            if (stateInfo.IsAssetIdSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "assetId", FormatAssetId(input.AssetId)
                ));
            }

            if (stateInfo.IsAmbientAirPressureSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "ambientAirPressure", FormatAmbientAirPressure(input.AmbientAirPressure)
                ));
            }

            if (stateInfo.IsMagneticFieldSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "magneticField", FormatMagneticField(input.MagneticField)
                ));
            }

            if (stateInfo.IsMagneticHeadingSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "magneticHeading", FormatMagneticHeading(input.MagneticHeading)
                ));
            }

            if (stateInfo.IsMagneticHeadingAccuracySet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "magneticHeadingAccuracy", FormatMagneticHeadingAccuracy(input.MagneticHeadingAccuracy)
                ));
            }

            if (stateInfo.IsHeadingStateSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "headingState", FormatHeadingState(input.HeadingState)
                ));
            }

            if (stateInfo.IsTemperatureSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "temperature", FormatTemperature(input.Temperature)
                ));
            }

            if (stateInfo.IsAngularVelocitySet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "angularVelocity", FormatAngularVelocity(input.AngularVelocity)
                ));
            }

            if (stateInfo.IsLinearAccelerationSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "linearAcceleration", FormatLinearAcceleration(input.LinearAcceleration)
                ));
            }

            if (stateInfo.IsMotionStateSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "motionState", FormatMotionState(input.MotionState)
                ));
            }

            if (stateInfo.IsOdometerSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "odometer", FormatOdometer(input.Odometer)
                ));
            }

            return input_result;
        }

        private object FormatId(global::System.Guid input)
        {
            return _uUIDFormatter.Format
            (
                input
            );
        }

        private object FormatTimestamp(global::System.DateTime input)
        {
            return _dateTimeFormatter.Format
            (
                input
            );
        }

        private object? FormatDriverUserName(global::System.String? input)
        {
            if (input is null)
            {
                return input;
            }
            return _stringFormatter.Format
            (
                input
            );
        }

        private object? FormatPositionTranslation(global::Fenlevan.Edge.GraphQL.Vector3Input? input)
        {
            if (input is null)
            {
                return input;
            }
            return _vector3InputFormatter.Format
            (
                input
            );
        }

        private object? FormatPositionRotation(global::Fenlevan.Edge.GraphQL.QuaternionInput? input)
        {
            if (input is null)
            {
                return input;
            }
            return _quaternionInputFormatter.Format
            (
                input
            );
        }

        private object FormatLocalized(global::System.Boolean input)
        {
            return _booleanFormatter.Format
            (
                input
            );
        }

        private object FormatHasLoad(global::System.Boolean input)
        {
            return _booleanFormatter.Format
            (
                input
            );
        }

        private object? FormatAssetId(global::System.String? input)
        {
            if (input is null)
            {
                return input;
            }
            return _stringFormatter.Format
            (
                input
            );
        }

        private object? FormatAmbientAirPressure(global::System.Double? input)
        {
            if (input is null)
            {
                return input;
            }
            return _floatFormatter.Format
            (
                input
            );
        }

        private object? FormatMagneticField(global::Fenlevan.Edge.GraphQL.Vector3Input? input)
        {
            if (input is null)
            {
                return input;
            }
            return _vector3InputFormatter.Format
            (
                input
            );
        }

        private object? FormatMagneticHeading(global::System.Double? input)
        {
            if (input is null)
            {
                return input;
            }
            return _floatFormatter.Format
            (
                input
            );
        }

        private object? FormatMagneticHeadingAccuracy(global::System.Double? input)
        {
            if (input is null)
            {
                return input;
            }
            return _floatFormatter.Format
            (
                input
            );
        }

        private object? FormatHeadingState(global::Fenlevan.Edge.GraphQL.VehicleHeadingState? input)
        {
            if (input is null)
            {
                return input;
            }
            return _vehicleHeadingStateFormatter.Format
            (
                input
            );
        }

        private object? FormatTemperature(global::System.Double? input)
        {
            if (input is null)
            {
                return input;
            }
            return _floatFormatter.Format
            (
                input
            );
        }

        private object? FormatAngularVelocity(global::Fenlevan.Edge.GraphQL.Vector3Input? input)
        {
            if (input is null)
            {
                return input;
            }
            return _vector3InputFormatter.Format
            (
                input
            );
        }

        private object? FormatLinearAcceleration(global::Fenlevan.Edge.GraphQL.Vector3Input? input)
        {
            if (input is null)
            {
                return input;
            }
            return _vector3InputFormatter.Format
            (
                input
            );
        }

        private object? FormatMotionState(global::Fenlevan.Edge.GraphQL.VehicleMotionState? input)
        {
            if (input is null)
            {
                return input;
            }
            return _vehicleMotionStateFormatter.Format
            (
                input
            );
        }

        private object? FormatOdometer(global::System.Int64? input)
        {
            if (input is null)
            {
                return input;
            }
            return _longFormatter.Format
            (
                input
            );
        }
    }
}
