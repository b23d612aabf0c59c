/*
 * Registers the algorithm services as singletons, so one instance of each is shared for the
 * container's lifetime. Because of this, the map passed to the single world-feature matcher
 * through Initialize serves every user of the pose estimator. Two matchers are registered, for the
 * image-to-world and image-to-image type pairs.
 */
using Microsoft.Extensions.DependencyInjection;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Interop.Modules;
using Fenlevan.Edge.Algorithm.Interop;
using Fenlevan.Edge.Algorithm.Localize;
using Fenlevan.Edge.Algorithm.Models;

namespace Fenlevan.Edge.Algorithm;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddEdgeAlgorithm(this IServiceCollection services)
    {
        services.AddSingleton<PythonManager>();
        services.AddSingleton<PythonModuleRegistry>();
        services.AddSingleton<IFeatureExtractor, FeatureExtractor>();
        services.AddSingleton<IFeatureMatcher<ImageFeature, IWorldFeature>, FeatureMatcher<ImageFeature, IWorldFeature>>();
        services.AddSingleton<IFeatureMatcher<ImageFeature, ImageFeature>, FeatureMatcher<ImageFeature, ImageFeature>>();
        services.AddSingleton<IPnPSolver, PnPSolver>();
        services.AddSingleton<IPointProjector, PointProjector>();
        services.AddSingleton<IDepthSegmentation, DepthSegmentation>();
        // The constructor dependencies come from the registrations above, but
        // ILogger<DefaultPoseEstimator> is not registered here and must come from the container's
        // logging setup.
        services.AddSingleton<IPoseEstimator, DefaultPoseEstimator>();
        return services;
    }
}
