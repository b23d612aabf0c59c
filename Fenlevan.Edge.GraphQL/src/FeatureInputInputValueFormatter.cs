/*
 * Turns a FeatureInput object into the ordered key/value list sent as a GraphQL input object,
 * writing only the fields the object reports as set. Initialize must run first: it looks up the
 * Decimal, Float and DateTime formatters by GraphQL type name. Each Format call then routes every
 * set field through one of those formatters. The per-field helpers only delegate, so a field's
 * wire form is decided by the resolved scalar formatter and not here.
 */
using System;
using System.Collections.Generic;
using StrawberryShake;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class FeatureInputInputValueFormatter
    : global::StrawberryShake.Serialization.IInputObjectFormatter
    , global::StrawberryShake.Serialization.IInputValueFormatter
    , global::StrawberryShake.Serialization.ISerializer
{
    /// <summary>
    /// Defines which type this input value formatter can handle.
    /// </summary>
    public string TypeName => "FeatureInput";

    /// <summary>
    /// These start unset and are assigned only in Initialize, so Initialize must come before any
    /// Format call; the decimal formatter is shared by all five decimal fields.
    /// </summary>
    private global::StrawberryShake.Serialization.IInputValueFormatter _decimalFormatter = default!;
    private global::StrawberryShake.Serialization.IInputValueFormatter _floatFormatter = default!;
    private global::StrawberryShake.Serialization.IInputValueFormatter _dateTimeFormatter = default!;

    public void Initialize(global::StrawberryShake.Serialization.ISerializerResolver serializerResolver)
    {
        _decimalFormatter = serializerResolver.GetInputValueFormatter("Decimal");
        _floatFormatter = serializerResolver.GetInputValueFormatter("Float");
        _dateTimeFormatter = serializerResolver.GetInputValueFormatter("DateTime");
    }

    /// <summary>
    /// Returns null for null input and throws ArgumentException unless the value is both a
    /// FeatureInput and an IFeatureInputInfo, because field values are read through the first type
    /// and the set flags through the second.
    /// </summary>
    public object? Format(object? runtimeValue)
    {
        if (runtimeValue == null)
        {
            return null;
        }

        var input = runtimeValue as global::Fenlevan.Edge.GraphQL.FeatureInput;
        var inputInfo = runtimeValue as global::Fenlevan.Edge.GraphQL.State.IFeatureInputInfo;

        if (input is null || inputInfo is null)
        {
            throw new global::System.ArgumentException("runtimeValue");
        }

        // A field whose flag is false is left out entirely rather than sent as null, and keys are
        // added in the fixed order x through lastObserved; with only X and Score set, the result
        // holds exactly two entries, "x" then "score".
        var map = new List<KeyValuePair<string, object?>>();
        if (inputInfo.IsXSet)
        {
            map.Add(new KeyValuePair<string, object?>("x", FormatX(input.X)));
        }

        if (inputInfo.IsYSet)
        {
            map.Add(new KeyValuePair<string, object?>("y", FormatY(input.Y)));
        }

        if (inputInfo.IsZSet)
        {
            map.Add(new KeyValuePair<string, object?>("z", FormatZ(input.Z)));
        }

        if (inputInfo.IsObserverHeadingSet)
        {
            map.Add(new KeyValuePair<string, object?>("observerHeading", FormatObserverHeading(input.ObserverHeading)));
        }

        if (inputInfo.IsScoreSet)
        {
            map.Add(new KeyValuePair<string, object?>("score", FormatScore(input.Score)));
        }

        if (inputInfo.IsDescriptorSet)
        {
            map.Add(new KeyValuePair<string, object?>("descriptor", FormatDescriptor(input.Descriptor)));
        }

        if (inputInfo.IsLastObservedSet)
        {
            map.Add(new KeyValuePair<string, object?>("lastObserved", FormatLastObserved(input.LastObserved)));
        }

        return map;
    }

    private object? FormatX(decimal input)
    {
        return _decimalFormatter.Format(input);
    }

    private object? FormatY(decimal input)
    {
        return _decimalFormatter.Format(input);
    }

    private object? FormatZ(decimal input)
    {
        return _decimalFormatter.Format(input);
    }

    private object? FormatObserverHeading(decimal input)
    {
        return _decimalFormatter.Format(input);
    }

    private object? FormatScore(decimal input)
    {
        return _decimalFormatter.Format(input);
    }

    /// <summary>
    /// Formats each double separately through the Float formatter and keeps their order, so an
    /// empty list gives an empty list.
    /// </summary>
    private object? FormatDescriptor(global::System.Collections.Generic.IReadOnlyList<double> input)
    {
        var list = new List<object?>();
        foreach (var input_elm in input)
        {
            list.Add(_floatFormatter.Format(input_elm));
        }

        return list;
    }

    private object? FormatLastObserved(DateTime input)
    {
        return _dateTimeFormatter.Format(input);
    }
}
