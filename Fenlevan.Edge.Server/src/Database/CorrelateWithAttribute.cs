/*
 * Marks enum fields or enums with the VehicleEventType they correlate with.
 */
using Fenlevan.Edge.Server.Database.Models;

namespace Fenlevan.Edge.Server.Database;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public class CorrelateWithAttribute(VehicleEventType type) : Attribute
{
    public VehicleEventType Type { get; } = type;
}
