/*
 * Names four axis conventions by handedness and up axis.
 */
namespace Fenlevan.Edge.Server.Spatial;

// ReSharper disable InconsistentNaming

public enum CoordinateSystem
{
    RightHandedYDown = 0,

    RightHandedYUp = 1,

    RightHandedZUp = 2,

    LeftHandedYUp = 3
}
