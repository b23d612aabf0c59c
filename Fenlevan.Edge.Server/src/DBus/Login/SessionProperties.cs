/*
 * Holds a set of property values as one mutable record. Text values are nullable strings, and two
 * values are tuples that pair a number or string with a Tmds.DBus ObjectPath. The record only
 * stores values and reads nothing from the bus.
 */
using System;
using System.Runtime.CompilerServices;
using Tmds.DBus.Protocol;

#pragma warning disable CS1591

namespace Fenlevan.Edge.Server.DBus.Login;

/// <summary>
/// Two records compare equal when every property matches, tuple members included. Because every
/// property is settable, that equality can change after construction.
/// </summary>
internal record SessionProperties
{
    public string? Id { get; set; }
    /// <summary>
    /// A value tuple, so unlike the string properties it is never null. When unset, both members
    /// keep their default values.
    /// </summary>
    public (uint, ObjectPath) User { get; set; }
    public string? Name { get; set; }
    public ulong Timestamp { get; set; }
    public ulong TimestampMonotonic { get; set; }
    public uint VTNr { get; set; }
    public (string, ObjectPath) Seat { get; set; }
    public string? TTY { get; set; }
    public string? Display { get; set; }
    public bool Remote { get; set; }
    public string? RemoteHost { get; set; }
    public string? RemoteUser { get; set; }
    public string? Service { get; set; }
    public string? Desktop { get; set; }
    public string? Scope { get; set; }
    public uint Leader { get; set; }
    public uint Audit { get; set; }
    public string? Type { get; set; }
    public string? Class { get; set; }
    public bool Active { get; set; }
    public string? State { get; set; }
    public bool IdleHint { get; set; }
    public ulong IdleSinceHint { get; set; }
    public ulong IdleSinceHintMonotonic { get; set; }
    public bool LockedHint { get; set; }
}
