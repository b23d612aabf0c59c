#nullable enable
using System.Runtime.CompilerServices;
using Tmds.DBus.Protocol;

namespace Fenlevan.Edge.Server.DBus.Login;
record ManagerProperties
{
    public bool EnableWallMessages { get; set; }
    public string? WallMessage { get; set; }
    public uint NAutoVTs { get; set; }
    public string[]? KillOnlyUsers { get; set; }
    public string[]? KillExcludeUsers { get; set; }
    public bool KillUserProcesses { get; set; }
    public string? RebootParameter { get; set; }
    public bool RebootToFirmwareSetup { get; set; }
    public ulong RebootToBootLoaderMenu { get; set; }
    public string? RebootToBootLoaderEntry { get; set; }
    public string[]? BootLoaderEntries { get; set; }
    public bool IdleHint { get; set; }
    public ulong IdleSinceHint { get; set; }
    public ulong IdleSinceHintMonotonic { get; set; }
    public string? BlockInhibited { get; set; }
    public string? DelayInhibited { get; set; }
    public ulong InhibitDelayMaxUSec { get; set; }
    public ulong UserStopDelayUSec { get; set; }
    public string? HandlePowerKey { get; set; }
    public string? HandlePowerKeyLongPress { get; set; }
    public string? HandleRebootKey { get; set; }
    public string? HandleRebootKeyLongPress { get; set; }
    public string? HandleSuspendKey { get; set; }
    public string? HandleSuspendKeyLongPress { get; set; }
    public string? HandleHibernateKey { get; set; }
    public string? HandleHibernateKeyLongPress { get; set; }
    public string? HandleLidSwitch { get; set; }
    public string? HandleLidSwitchExternalPower { get; set; }
    public string? HandleLidSwitchDocked { get; set; }
    public ulong HoldoffTimeoutUSec { get; set; }
    public string? IdleAction { get; set; }
    public ulong IdleActionUSec { get; set; }
    public bool PreparingForShutdown { get; set; }
    public bool PreparingForSleep { get; set; }
    public (string, ulong) ScheduledShutdown { get; set; }
    public bool Docked { get; set; }
    public bool LidClosed { get; set; }
    public bool OnExternalPower { get; set; }
    public bool RemoveIPC { get; set; }
    public ulong RuntimeDirectorySize { get; set; }
    public ulong RuntimeDirectoryInodesMax { get; set; }
    public ulong InhibitorsMax { get; set; }
    public ulong NCurrentInhibitors { get; set; }
    public ulong SessionsMax { get; set; }
    public ulong NCurrentSessions { get; set; }
    public ulong StopIdleSessionUSec { get; set; }
}
