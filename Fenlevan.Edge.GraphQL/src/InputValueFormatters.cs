using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using StrawberryShake.Serialization;
using Fenlevan.Edge.GraphQL.State;

namespace Fenlevan.Edge.GraphQL
{
    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class RegisterVehicleInputInputValueFormatter
        : IInputObjectFormatter
    {
        private IInputValueFormatter _stringFormatter = default!;
        private IInputValueFormatter _uUIDFormatter = default!;
        private IInputValueFormatter _decimalFormatter = default!;
        private IInputValueFormatter _vehicleCameraInputFormatter = default!;

        public string TypeName => "RegisterVehicleInput";

        public void Initialize(ISerializerResolver serializerResolver)
        {
            _stringFormatter = serializerResolver.GetInputValueFormatter("String");
            _uUIDFormatter = serializerResolver.GetInputValueFormatter("UUID");
            _decimalFormatter = serializerResolver.GetInputValueFormatter("Decimal");
            _vehicleCameraInputFormatter = serializerResolver.GetInputValueFormatter("VehicleCameraInput");
        }

        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }

            if (runtimeValue is not RegisterVehicleInput inputObject ||
                runtimeValue is not IRegisterVehicleInputInfo stateInfo)
            {
                throw new ArgumentException(nameof(runtimeValue));
            }

            var serializedValue = new List<KeyValuePair<string, object?>>();

            if (stateInfo.IsNameSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "name",
                    FormatName(inputObject.Name)));
            }

            if (stateInfo.IsHostnameSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "hostname",
                    FormatHostname(inputObject.Hostname)));
            }

            if (stateInfo.IsSiteIdSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "siteId",
                    FormatSiteId(inputObject.SiteId)));
            }

            if (stateInfo.IsVehicleTypeIdSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "vehicleTypeId",
                    FormatVehicleTypeId(inputObject.VehicleTypeId)));
            }

            if (stateInfo.IsLengthSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "length",
                    FormatLength(inputObject.Length)));
            }

            if (stateInfo.IsWidthSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "width",
                    FormatWidth(inputObject.Width)));
            }

            if (stateInfo.IsHeightSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "height",
                    FormatHeight(inputObject.Height)));
            }

            if (stateInfo.IsCamerasSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "cameras",
                    FormatCameras(inputObject.Cameras)));
            }

            return serializedValue;
        }

        private object? FormatName(string input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return _stringFormatter.Format(input);
        }

        private object? FormatHostname(string input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return _stringFormatter.Format(input);
        }

        private object? FormatSiteId(System.Guid? input)
        {
            if (!input.HasValue)
            {
                return input;
            }

            return _uUIDFormatter.Format(input);
        }

        private object? FormatVehicleTypeId(System.Guid input)
        {
            return _uUIDFormatter.Format(input);
        }

        private object? FormatLength(decimal input)
        {
            return _decimalFormatter.Format(input);
        }

        private object? FormatWidth(decimal input)
        {
            return _decimalFormatter.Format(input);
        }

        private object? FormatHeight(decimal input)
        {
            return _decimalFormatter.Format(input);
        }

        private object? FormatCameras(IReadOnlyList<VehicleCameraInput> input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            var formattedList = new List<object?>();

            foreach (var input_elm in input)
            {
                if (input_elm is null)
                {
                    throw new System.ArgumentNullException(nameof(input_elm));
                }

                formattedList.Add(_vehicleCameraInputFormatter
                    .Format(input_elm));
            }

            return formattedList;
        }
    }

    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class VehicleCameraInputInputValueFormatter
        : IInputObjectFormatter
    {
        private IInputValueFormatter _stringFormatter = default!;
        private IInputValueFormatter _booleanFormatter = default!;
        private IInputValueFormatter _vector3InputFormatter = default!;
        private IInputValueFormatter _quaternionInputFormatter = default!;

        public string TypeName => "VehicleCameraInput";

        public void Initialize(ISerializerResolver serializerResolver)
        {
            _stringFormatter = serializerResolver.GetInputValueFormatter("String");
            _booleanFormatter = serializerResolver.GetInputValueFormatter("Boolean");
            _vector3InputFormatter = serializerResolver.GetInputValueFormatter("Vector3Input");
            _quaternionInputFormatter = serializerResolver.GetInputValueFormatter("QuaternionInput");
        }

        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }

            if (runtimeValue is not VehicleCameraInput inputObject ||
                runtimeValue is not IVehicleCameraInputInfo stateInfo)
            {
                throw new ArgumentException(nameof(runtimeValue));
            }

            var serializedValue = new List<KeyValuePair<string, object?>>();

            if (stateInfo.IsSerialNumberSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "serialNumber",
                    FormatSerialNumber(inputObject.SerialNumber)));
            }

            if (stateInfo.IsModelSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "model",
                    FormatModel(inputObject.Model)));
            }

            if (stateInfo.IsManufacturerSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "manufacturer",
                    FormatManufacturer(inputObject.Manufacturer)));
            }

            if (stateInfo.IsPositioningSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "positioning",
                    FormatPositioning(inputObject.Positioning)));
            }

            if (stateInfo.IsOffsetSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "offset",
                    FormatOffset(inputObject.Offset)));
            }

            if (stateInfo.IsRotationSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "rotation",
                    FormatRotation(inputObject.Rotation)));
            }

            if (stateInfo.IsSkewSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "skew",
                    FormatSkew(inputObject.Skew)));
            }

            return serializedValue;
        }

        private object? FormatSerialNumber(string input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return _stringFormatter.Format(input);
        }

        private object? FormatModel(string input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return _stringFormatter.Format(input);
        }

        private object? FormatManufacturer(string? input)
        {
            if (input is null)
            {
                return input;
            }

            return _stringFormatter.Format(input);
        }

        private object? FormatPositioning(bool input)
        {
            return _booleanFormatter.Format(input);
        }

        private object? FormatOffset(Vector3Input input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return _vector3InputFormatter.Format(input);
        }

        private object? FormatRotation(QuaternionInput input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return _quaternionInputFormatter.Format(input);
        }

        private object? FormatSkew(QuaternionInput input)
        {
            if (input is null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return _quaternionInputFormatter.Format(input);
        }
    }

    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class Vector3InputInputValueFormatter
        : IInputObjectFormatter
    {
        private IInputValueFormatter _floatFormatter = default!;

        public string TypeName => "Vector3Input";

        public void Initialize(ISerializerResolver serializerResolver)
        {
            _floatFormatter = serializerResolver.GetInputValueFormatter("Float");
        }

        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }

            if (runtimeValue is not Vector3Input inputObject ||
                runtimeValue is not IVector3InputInfo stateInfo)
            {
                throw new ArgumentException(nameof(runtimeValue));
            }

            var serializedValue = new List<KeyValuePair<string, object?>>();

            if (stateInfo.IsXSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "x",
                    FormatX(inputObject.X)));
            }

            if (stateInfo.IsYSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "y",
                    FormatY(inputObject.Y)));
            }

            if (stateInfo.IsZSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "z",
                    FormatZ(inputObject.Z)));
            }

            return serializedValue;
        }

        private object? FormatX(double input)
        {
            return _floatFormatter.Format(input);
        }

        private object? FormatY(double input)
        {
            return _floatFormatter.Format(input);
        }

        private object? FormatZ(double input)
        {
            return _floatFormatter.Format(input);
        }
    }

    [GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class QuaternionInputInputValueFormatter
        : IInputObjectFormatter
    {
        private IInputValueFormatter _floatFormatter = default!;

        public string TypeName => "QuaternionInput";

        public void Initialize(ISerializerResolver serializerResolver)
        {
            _floatFormatter = serializerResolver.GetInputValueFormatter("Float");
        }

        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }

            if (runtimeValue is not QuaternionInput inputObject ||
                runtimeValue is not IQuaternionInputInfo stateInfo)
            {
                throw new ArgumentException(nameof(runtimeValue));
            }

            var serializedValue = new List<KeyValuePair<string, object?>>();

            if (stateInfo.IsXSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "x",
                    FormatX(inputObject.X)));
            }

            if (stateInfo.IsYSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "y",
                    FormatY(inputObject.Y)));
            }

            if (stateInfo.IsZSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "z",
                    FormatZ(inputObject.Z)));
            }

            if (stateInfo.IsWSet)
            {
                serializedValue.Add(new KeyValuePair<string, object?>(
                    "w",
                    FormatW(inputObject.W)));
            }

            return serializedValue;
        }

        private object? FormatX(double input)
        {
            return _floatFormatter.Format(input);
        }

        private object? FormatY(double input)
        {
            return _floatFormatter.Format(input);
        }

        private object? FormatZ(double input)
        {
            return _floatFormatter.Format(input);
        }

        private object? FormatW(double input)
        {
            return _floatFormatter.Format(input);
        }
    }
}
