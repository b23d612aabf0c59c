/*
 * Immutable holder for a camera's serial number, model and manufacturer, each set once from the
 * primary constructor.
 */
using sl;

namespace Fenlevan.Edge.Server.Hardware.Models;

public class CameraProperties(uint serialNumber, MODEL model, string manufacturer)
{
    public MODEL Model { get; } = model;
    public uint SerialNumber { get; } = serialNumber;
    public string Manufacturer { get; } = manufacturer;
}
