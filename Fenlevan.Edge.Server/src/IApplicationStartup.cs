/*
 * Declares a cancellable async startup step that exposes an unsigned Order value.
 */
namespace Fenlevan.Edge.Server;

using System.Threading;
using System.Threading.Tasks;

internal interface IApplicationStartup
{
    uint Order { get; }

    Task StartupAsync(CancellationToken cancellationToken = default);
}
