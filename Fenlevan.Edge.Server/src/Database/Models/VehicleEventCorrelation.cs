/*
 * Pairs a vehicle event type with a GUID correlation key.
 */
namespace Fenlevan.Edge.Server.Database.Models;

public class VehicleEventCorrelation
{
    public VehicleEventType Type { get; set; }

    public Guid CorrelationKey { get; set; }

    /// <summary>
    /// With this constructor, Type keeps its default value and CorrelationKey is Guid.Empty.
    /// </summary>
    public VehicleEventCorrelation() { }

    public VehicleEventCorrelation(VehicleEventType type, Guid correlationKey)
    {
        Type = type;
        CorrelationKey = correlationKey;
    }
}
