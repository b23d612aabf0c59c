/*
 * Holds one vehicle event with an optional pose in a right-handed Y-down frame, and builds the
 * GraphQL input for it. ToGraphQLInput converts the pose to right-handed Z-up only when both parts
 * are present. It maps the database event type through GetGraphQLType and serializes Properties to
 * JSON only when there are entries.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Fenlevan.Edge.GraphQL;
using Fenlevan.Edge.Server.Database.Models;
using Fenlevan.Edge.Server.Database.ValueObjects;
using Fenlevan.Edge.Server.Spatial;

namespace Fenlevan.Edge.Server.Modules.Models;

public class VehicleEvent : ISessionPosition
{
    /// <summary>
    /// Defaults to a version 7 GUID, whose leading bits carry the creation time in milliseconds, so
    /// new events get roughly time-ordered ids unless one is assigned.
    /// </summary>
    public Guid Id { get; set; } = Guid.CreateVersion7();
    public Guid? CorrelationKey { get; set; }
    /// <summary>
    /// Starts empty; an empty dictionary is sent as null Properties rather than as an empty JSON
    /// object.
    /// </summary>
    public IDictionary<string, object> Properties { get; set; } = new Dictionary<string, object>();
    public Database.Models.VehicleEventType Type { get; set; }
    public DateTime Timestamp { get; set; }
    public Vector3? Translation { get; set; }
    public Quaternion? Rotation { get; set; }
    public bool Localized { get; set; }
    /// <summary>
    /// Not copied into the GraphQL input built below.
    /// </summary>
    public Guid CameraSessionId { get; set; }

    public VehicleEventInput ToGraphQLInput()
    {
        // Both stay null unless Translation and Rotation are both set, so a pose with only one
        // part sends neither position field.
        Vector3? translation = null;
        Quaternion? rotation = null;
        // Vehicle Event is set in Fenlevan Coordinate System, which mirrors that of NuScenes
        if (Translation != null && Rotation != null)
        {
            // (x,y,z) to (x,-z,y)
            (var vec3, var quat) = Spatial.Position.ConvertToCoordinateSystem(
                Translation, Rotation, 
                sourceSystem: CoordinateSystem.RightHandedYDown, 
                targetSystem: CoordinateSystem.RightHandedZUp);

            // Following the mapping noted above, a translation of (1, 2, 3) comes out as (1, -3,
            // 2).
            translation = vec3;
            rotation = quat;
        }

        // Timestamp is passed through unchanged as OccurredAt.
        return new VehicleEventInput
        {
            Id = Id,
            EventType = GetGraphQLType(Type),
            OccurredAt = Timestamp,
            CorrelationKey = CorrelationKey,
            PositionTranslation = translation != null ? new Vector3Input
            {
                X = translation.X,
                Y = translation.Y,
                Z = translation.Z
            } : null,
            PositionRotation = rotation != null ? new QuaternionInput
            {
                X = rotation.X,
                Y = rotation.Y,
                Z = rotation.Z,
                W = rotation.W
            } : null,
            Properties = Properties.Count <= 0 ? null : JsonSerializer.SerializeToElement(Properties)
        };
    }

    /// <summary>
    /// Each listed database member maps to the GraphQL member of the same name. Any value without
    /// an arm, including a newly added member, throws NotSupportedException out of ToGraphQLInput.
    /// </summary>
    private static Fenlevan.Edge.GraphQL.VehicleEventType GetGraphQLType(Database.Models.VehicleEventType type)
    {
        return type switch
        {
            Database.Models.VehicleEventType.ApplicationStarted => Fenlevan.Edge.GraphQL.VehicleEventType.ApplicationStarted,
            Database.Models.VehicleEventType.ApplicationStopped => Fenlevan.Edge.GraphQL.VehicleEventType.ApplicationStopped,
            Database.Models.VehicleEventType.UserLoggedIntoVehicle => Fenlevan.Edge.GraphQL.VehicleEventType.UserLoggedIntoVehicle,
            Database.Models.VehicleEventType.UserLoggedOffVehicle => Fenlevan.Edge.GraphQL.VehicleEventType.UserLoggedOffVehicle,
            Database.Models.VehicleEventType.VehiclePickedUpLoad => Fenlevan.Edge.GraphQL.VehicleEventType.VehiclePickedUpLoad,
            Database.Models.VehicleEventType.VehicleDroppedOffLoad => Fenlevan.Edge.GraphQL.VehicleEventType.VehicleDroppedOffLoad,
            Database.Models.VehicleEventType.VehicleIdleStart => Fenlevan.Edge.GraphQL.VehicleEventType.VehicleIdleStart,
            Database.Models.VehicleEventType.VehicleIdleEnd => Fenlevan.Edge.GraphQL.VehicleEventType.VehicleIdleEnd,
            _ => throw new NotSupportedException($"Unknown VehicleEventType {type} no mapping to GraphQL Type")
        };
    }
}
