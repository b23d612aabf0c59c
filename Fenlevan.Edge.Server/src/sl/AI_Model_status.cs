/*
 * Holds two flags, downloaded and optimized, each marshalled as a single unmanaged byte.
 */
#pragma warning disable CA1401 // P/Invokes should not be visible

namespace sl;

using System.Runtime.InteropServices;

public struct AI_Model_status
{
    [MarshalAs(UnmanagedType.U1)]
    public bool downloaded;

    [MarshalAs(UnmanagedType.U1)]
    public bool optimized;
}
