/*
 * Settable record of one detected object: bounding box corners, world position, distance, class
 * label and confidence.
 */
using System.Numerics;
using sl;

namespace Fenlevan.Edge.Server.Hardware.Models;

public class DetectedObject()
{
    public Vector2[] BoundingBox { get; set; } = [];
    public Vector3 WorldPosition { get; set; }
    public float Distance { get; set; }
    public OBJECT_CLASS Type { get; set; }
    public float Confidence { get; set; }
}
