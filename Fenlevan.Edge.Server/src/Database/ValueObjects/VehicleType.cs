/*
 * A named vehicle type that links through AssetBundleId to the AssetBundle it uses.
 */
using Fenlevan.Edge.Server.Database.Models;

namespace Fenlevan.Edge.Server.Database.ValueObjects;

public class VehicleType
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public Guid AssetBundleId { get; set; }
    public AssetBundle AssetBundle { get; set; } = null!;
}
