/*
 * Builds the GraphQL wire form of an UpdateVehicleInput as an ordered list of key/value pairs, one
 * for each field the object marks as set. Initialize resolves the UUID, String, Decimal and
 * VehicleCameraInput formatters by GraphQL type name. Format then sends each set field through a
 * helper that checks for null and delegates to one of those formatters. Nested camera inputs are
 * handed to the VehicleCameraInput formatter, so their own fields are formatted there. Initialize
 * must run before Format, because the four formatter fields start unset.
 */
using System;
using System.Collections.Generic;
using StrawberryShake;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class UpdateVehicleInputInputValueFormatter
    : global::StrawberryShake.Serialization.IInputObjectFormatter
    , global::StrawberryShake.Serialization.IInputValueFormatter
    , global::StrawberryShake.Serialization.ISerializer
{
    /// <summary>
    /// Defines which type this input value formatter can handle.
    /// </summary>
    public string TypeName => "UpdateVehicleInput";

    private global::StrawberryShake.Serialization.IInputValueFormatter _uUIDFormatter = default!;
    private global::StrawberryShake.Serialization.IInputValueFormatter _stringFormatter = default!;
    private global::StrawberryShake.Serialization.IInputValueFormatter _decimalFormatter = default!;
    /// <summary>
    /// Resolved by its input type name in the same way as the scalars, so nested camera objects go
    /// through whatever formatter the resolver has under that name.
    /// </summary>
    private global::StrawberryShake.Serialization.IInputValueFormatter _vehicleCameraInputFormatter = default!;

    public void Initialize(global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
    {
        _uUIDFormatter = serializerResolver.GetInputValueFormatter("UUID");
        _stringFormatter = serializerResolver.GetInputValueFormatter("String");
        _decimalFormatter = serializerResolver.GetInputValueFormatter("Decimal");
        _vehicleCameraInputFormatter = serializerResolver.GetInputValueFormatter("VehicleCameraInput");
    }

    /// <summary>
    /// Null yields null; a value that is not both an UpdateVehicleInput and an
    /// IUpdateVehicleInputInfo throws ArgumentException, since field values and set flags are read
    /// from the same object through the two types.
    /// </summary>
    public object? Format(object? runtimeValue)
    {
        if (runtimeValue == null)
        {
            return null;
        }

        var input = runtimeValue as global::Fenlevan.Edge.GraphQL.UpdateVehicleInput;
        var inputInfo = runtimeValue as global::Fenlevan.Edge.GraphQL.State.IUpdateVehicleInputInfo;

        if (input is null || inputInfo is null)
        {
            throw new global::System.ArgumentException("runtimeValue");
        }

        // Only fields whose flag is set appear, in the fixed order id, name, hostname, siteId,
        // vehicleTypeId, length, width, height, cameras; with just Name and Height set, the list
        // holds "name" then "height".
        var map = new List<KeyValuePair<string, object?>>();
        if (inputInfo.IsIdSet)
        {
            map.Add(new KeyValuePair<string, object?>("id", FormatId(input.Id)));
        }

        if (inputInfo.IsNameSet)
        {
            map.Add(new KeyValuePair<string, object?>("name", FormatName(input.Name)));
        }

        if (inputInfo.IsHostnameSet)
        {
            map.Add(new KeyValuePair<string, object?>("hostname", FormatHostname(input.Hostname)));
        }

        if (inputInfo.IsSiteIdSet)
        {
            map.Add(new KeyValuePair<string, object?>("siteId", FormatSiteId(input.SiteId)));
        }

        if (inputInfo.IsVehicleTypeIdSet)
        {
            map.Add(new KeyValuePair<string, object?>("vehicleTypeId", FormatVehicleTypeId(input.VehicleTypeId)));
        }

        if (inputInfo.IsLengthSet)
        {
            map.Add(new KeyValuePair<string, object?>("length", FormatLength(input.Length)));
        }

        if (inputInfo.IsWidthSet)
        {
            map.Add(new KeyValuePair<string, object?>("width", FormatWidth(input.Width)));
        }

        if (inputInfo.IsHeightSet)
        {
            map.Add(new KeyValuePair<string, object?>("height", FormatHeight(input.Height)));
        }

        if (inputInfo.IsCamerasSet)
        {
            map.Add(new KeyValuePair<string, object?>("cameras", FormatCameras(input.Cameras)));
        }

        return map;
    }

    private object? FormatId(global::System.Guid input)
    {
        return _uUIDFormatter.Format(input);
    }

    /// <summary>
    /// A Name that is set but null throws ArgumentNullException instead of being sent as null;
    /// FormatHostname follows the same rule.
    /// </summary>
    private object? FormatName(string input)
    {
        if (input is null)
        {
            throw new global::System.ArgumentNullException(nameof(input));
        }

        return _stringFormatter.Format(input);
    }

    private object? FormatHostname(string input)
    {
        if (input is null)
        {
            throw new global::System.ArgumentNullException(nameof(input));
        }

        return _stringFormatter.Format(input);
    }

    /// <summary>
    /// Unlike the other Guid fields, SiteId may be null: a SiteId that is set but null returns
    /// null, so the map gets a "siteId" entry with a null value, which differs from leaving the key
    /// out when the flag is unset.
    /// </summary>
    private object? FormatSiteId(global::System.Guid? input)
    {
        if (input is null)
        {
            return input;
        }

        return _uUIDFormatter.Format(input);
    }

    private object? FormatVehicleTypeId(global::System.Guid input)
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

    /// <summary>
    /// Throws ArgumentNullException if the list or any element is null, so a single null camera
    /// stops the whole Format call; otherwise each element is formatted in order, and an empty list
    /// gives an empty list.
    /// </summary>
    private object? FormatCameras(global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.VehicleCameraInput> input)
    {
        if (input is null)
        {
            throw new global::System.ArgumentNullException(nameof(input));
        }

        var list = new List<object?>();
        foreach (var input_elm in input)
        {
            if (input_elm is null)
            {
                throw new global::System.ArgumentNullException(nameof(input_elm));
            }

            list.Add(_vehicleCameraInputFormatter.Format(input_elm));
        }

        return list;
    }
}
