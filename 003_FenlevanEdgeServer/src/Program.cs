using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Fenlevan.Edge.Server.Configuration;
using Serilog;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Fenlevan.Edge.Server.CommandLine.Arguments;
using Fenlevan.Edge.Server.CommandLine.Commands;
using Fenlevan.Edge.Server.CommandLine.Hosted;
using Fenlevan.Edge.Server.CommandLine.Services;
using Fenlevan.Edge.Server.Device;
using Fenlevan.Edge.Server.Device.Unix;
using Fenlevan.Edge.Server.Device.Windows;
using Fenlevan.Edge.Server.Helpers;
using Fenlevan.Edge.Server.Middleware;
using Fenlevan.Edge.Server.Services;

namespace Fenlevan.Edge.Server;

/// <summary>
/// Shutdown hook for application components. Order is unsigned, so it can never be negative.
/// </summary>
internal interface IApplicationShutdown
{
    uint Order { get; }

    public Task ShutdownAsync();
}
