/*
 * Registers the server's modules with the host. A FeatureFlags setting picks which load-detection
 * engine is used, and the camera-mapping, RFID tag and load-detection singletons are also
 * registered as hosted services. Because those hosted services resolve the same singleton, one
 * instance is both injected and run in the background.
 */
using Fenlevan.Edge.Server.Modules.LoadDetection;
using Fenlevan.Edge.Server.Modules.RFID;
using Fenlevan.Edge.Server.Modules.RFID.Yanzeo;
using Fenlevan.Edge.Server.Modules.Tracking;
using Fenlevan.Edge.Server.Options;

namespace Fenlevan.Edge.Server.Modules;

internal static class HostApplicationBuilderExtensions
{
    public static IHostApplicationBuilder AddModules(this IHostApplicationBuilder builder)
    {
        // If the section is missing, Get returns null and the switch falls through to the default
        // in-cab engine.
        var featureFlags = builder.Configuration.GetSection("FeatureFlags").Get<FeatureFlags>();

        switch (featureFlags?.LoadDetectionCamera.DetectorType)
        {
            case LoadDetectorType.OnForks:
                AddLoadDetectionEngine<OnForksLoadDetectionEngine>(builder.Services);
                break;
            default:
                AddLoadDetectionEngine<InCabLoadDetectionEngine>(builder.Services);
                break;
        }

        builder.Services.AddScoped<UserService>();
        builder.Services.AddScoped<SiteService>();
        builder.Services.AddSingleton<CameraMappingEngine>();
        builder.Services.AddSingleton<IdleStateManager>();

        // Resolving the registered singleton, instead of letting AddHostedService build its own,
        // avoids a second, separate CameraMappingEngine.
        builder.Services.AddHostedService(sp => sp.GetRequiredService<CameraMappingEngine>());

        builder.Services.AddOptions<RfidOptions>().BindConfiguration(RfidOptions.SECTION_NAME);
        // Transient, so every resolution of IRfidReader yields a new YanzeoRfidReader instance.
        builder.Services.AddTransient<IRfidReader, YanzeoRfidReader>();
        builder.Services.AddSingleton<RfidReaderFactory>();
        builder.Services.AddSingleton<RFIDTagManager>();
        builder.Services.AddHostedService(sp => sp.GetRequiredService<RFIDTagManager>());

        return builder;
    }

    internal static void AddLoadDetectionEngine<T>(IServiceCollection services) where T : class, ILoadDetectionEngine, IHostedService
    {
        services.AddSingleton<T>();
        // Both forwarding registrations return the single T instance, so consumers of
        // ILoadDetectionEngine see the same engine the host starts and stops.
        services.AddSingleton<ILoadDetectionEngine>(sp => sp.GetRequiredService<T>());
        services.AddHostedService(sp => sp.GetRequiredService<T>());
    }
}
