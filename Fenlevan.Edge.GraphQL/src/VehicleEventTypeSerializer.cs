/*
 * Converts the VehicleEventType enum to and from the upper-case strings used on the GraphQL wire.
 * Parse reads a server value into the enum, and Format writes an enum value for input. The two
 * switches list the same eight pairs, so a string that is parsed and then formatted comes back
 * unchanged. Any value outside those eight pairs throws GraphQLClientException in either
 * direction.
 */
using System;
using StrawberryShake;
using StrawberryShake.Serialization;

namespace Fenlevan.Edge.GraphQL;

[global::System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
public class VehicleEventTypeSerializer :
    global::StrawberryShake.Serialization.IInputValueFormatter,
    global::StrawberryShake.Serialization.ISerializer,
    global::StrawberryShake.Serialization.ILeafValueParser<string, global::Fenlevan.Edge.GraphQL.VehicleEventType>
{
    public string TypeName => "VehicleEventType";

    /// <summary>
    /// Matching is exact and case-sensitive: "VEHICLE_IDLE_END" gives VehicleIdleEnd, while
    /// "vehicle_idle_end", or any string not listed here, throws.
    /// </summary>
    public global::Fenlevan.Edge.GraphQL.VehicleEventType Parse(string serializedValue)
    {
        return serializedValue switch
        {
            "APPLICATION_STARTED" => global::Fenlevan.Edge.GraphQL.VehicleEventType.ApplicationStarted,
            "APPLICATION_STOPPED" => global::Fenlevan.Edge.GraphQL.VehicleEventType.ApplicationStopped,
            "USER_LOGGED_INTO_VEHICLE" => global::Fenlevan.Edge.GraphQL.VehicleEventType.UserLoggedIntoVehicle,
            "USER_LOGGED_OFF_VEHICLE" => global::Fenlevan.Edge.GraphQL.VehicleEventType.UserLoggedOffVehicle,
            "VEHICLE_PICKED_UP_LOAD" => global::Fenlevan.Edge.GraphQL.VehicleEventType.VehiclePickedUpLoad,
            "VEHICLE_DROPPED_OFF_LOAD" => global::Fenlevan.Edge.GraphQL.VehicleEventType.VehicleDroppedOffLoad,
            "VEHICLE_IDLE_START" => global::Fenlevan.Edge.GraphQL.VehicleEventType.VehicleIdleStart,
            "VEHICLE_IDLE_END" => global::Fenlevan.Edge.GraphQL.VehicleEventType.VehicleIdleEnd,
            _ => throw new global::StrawberryShake.GraphQLClientException($"String value '{serializedValue}' can't be converted to enum VehicleEventType"),
        };
    }

    /// <summary>
    /// The argument is an object, so each arm matches only a boxed VehicleEventType with that
    /// value; null, a plain integer, or a cast value with no named member such as
    /// (VehicleEventType)99 falls to the last arm and throws.
    /// </summary>
    public object Format(object? runtimeValue)
    {
        return runtimeValue switch
        {
            global::Fenlevan.Edge.GraphQL.VehicleEventType.ApplicationStarted => "APPLICATION_STARTED",
            global::Fenlevan.Edge.GraphQL.VehicleEventType.ApplicationStopped => "APPLICATION_STOPPED",
            global::Fenlevan.Edge.GraphQL.VehicleEventType.UserLoggedIntoVehicle => "USER_LOGGED_INTO_VEHICLE",
            global::Fenlevan.Edge.GraphQL.VehicleEventType.UserLoggedOffVehicle => "USER_LOGGED_OFF_VEHICLE",
            global::Fenlevan.Edge.GraphQL.VehicleEventType.VehiclePickedUpLoad => "VEHICLE_PICKED_UP_LOAD",
            global::Fenlevan.Edge.GraphQL.VehicleEventType.VehicleDroppedOffLoad => "VEHICLE_DROPPED_OFF_LOAD",
            global::Fenlevan.Edge.GraphQL.VehicleEventType.VehicleIdleStart => "VEHICLE_IDLE_START",
            global::Fenlevan.Edge.GraphQL.VehicleEventType.VehicleIdleEnd => "VEHICLE_IDLE_END",
            _ => throw new global::StrawberryShake.GraphQLClientException($"Enum VehicleEventType value '{runtimeValue}' can't be converted to string"),
        };
    }
}
