/*
 * Declares an RFID reader that reports availability, raises OnTagRead with tag information, and is
 * started and stopped asynchronously.
 */
namespace Fenlevan.Edge.Server.Modules.RFID;

using System;
using System.Threading;
using System.Threading.Tasks;

public interface IRfidReader
{
    bool IsAvailable { get; }

    event EventHandler<TagInformation>? OnTagRead;

    Task StartAsync(CancellationToken cancellationToken = default);

    Task StopAsync(CancellationToken cancellationToken = default);
}
