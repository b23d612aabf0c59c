/*
 * Maps the VehicleHeadingState enum to and from its five GraphQL wire strings, with Parse for
 * values read from the server and Format for values sent as input; both switches hold the same
 * pairs, and any other value throws GraphQLClientException.
 */
using System;
using StrawberryShake;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class VehicleHeadingStateSerializer :
    global::StrawberryShake.Serialization.IInputValueFormatter,
    global::StrawberryShake.Serialization.ISerializer,
    global::StrawberryShake.Serialization.ILeafValueParser<string, global::Fenlevan.Edge.GraphQL.VehicleHeadingState>
{
    public string TypeName => "VehicleHeadingState";

    /// <summary>
    /// Exact, case-sensitive match: "OK" gives Ok, but "Ok" or "ok" throws.
    /// </summary>
    public global::Fenlevan.Edge.GraphQL.VehicleHeadingState Parse(string serializedValue)
    {
        return serializedValue switch
        {
            "GOOD" => global::Fenlevan.Edge.GraphQL.VehicleHeadingState.Good,
            "OK" => global::Fenlevan.Edge.GraphQL.VehicleHeadingState.Ok,
            "NOT_GOOD" => global::Fenlevan.Edge.GraphQL.VehicleHeadingState.NotGood,
            "NOT_CALIBRATED" => global::Fenlevan.Edge.GraphQL.VehicleHeadingState.NotCalibrated,
            "MAG_NOT_AVAILABLE" => global::Fenlevan.Edge.GraphQL.VehicleHeadingState.MagNotAvailable,
            _ => throw new global::StrawberryShake.GraphQLClientException($"String value '{serializedValue}' can't be converted to enum VehicleHeadingState"),
        };
    }

    /// <summary>
    /// Only a boxed VehicleHeadingState with a named value matches an arm; null, another type, or
    /// an unnamed enum value reaches the last arm and throws, with the value shown in the message.
    /// </summary>
    public object Format(object? runtimeValue)
    {
        return runtimeValue switch
        {
            global::Fenlevan.Edge.GraphQL.VehicleHeadingState.Good => "GOOD",
            global::Fenlevan.Edge.GraphQL.VehicleHeadingState.Ok => "OK",
            global::Fenlevan.Edge.GraphQL.VehicleHeadingState.NotGood => "NOT_GOOD",
            global::Fenlevan.Edge.GraphQL.VehicleHeadingState.NotCalibrated => "NOT_CALIBRATED",
            global::Fenlevan.Edge.GraphQL.VehicleHeadingState.MagNotAvailable => "MAG_NOT_AVAILABLE",
            _ => throw new global::StrawberryShake.GraphQLClientException($"Enum VehicleHeadingState value '{runtimeValue}' can't be converted to string"),
        };
    }
}
