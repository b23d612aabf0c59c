/*
 * Sets up the HotChocolate GraphQL server and exposes it over HTTP, WebSocket and a browser UI.
 * AddGraphQLServer registers services on the host builder and MapGraphQLEndpoints maps routes on
 * the built application, so the first must run before the application is built. Schema types are
 * found by reflection over this assembly, with root extensions grouped so each root operation type
 * is registered once before its extensions.
 */
using System.Reflection;
using AppAny.HotChocolate.FluentValidation;
using FluentValidation;
using HotChocolate.AspNetCore;
using HotChocolate.CostAnalysis;
using HotChocolate.CostAnalysis.Types;
using HotChocolate.Data;
using HotChocolate.Data.Filters;
using HotChocolate.Data.Sorting;
using HotChocolate.Execution;
using HotChocolate.Execution.Configuration;
using HotChocolate.Subscriptions;
using HotChocolate.Types;
using HotChocolate.Types.Pagination;
using Fenlevan.Edge.Server.StateManagement;

namespace Fenlevan.Edge.Server.GraphQL;


internal static class HostApplicationBuilderExtensions
{
    public static IHostApplicationBuilder AddGraphQLServer(this IHostApplicationBuilder builder)
    {
        builder
            .Services.AddGraphQLServer()
            .AddType<CameraConfiguration>()
            .AddInputParser(o => { o.IgnoreAdditionalInputFields = true; })
            .AddQueryableCursorPagingProvider()
            .ModifyPagingOptions(options =>
            {
                // A paged field returns 100 items when the client gives no page size, and page
                // sizes above 1000 are not allowed.
                options.DefaultPageSize = 100;
                options.MaxPageSize = 1000;
                options.AllowBackwardPagination = true;
            })
            .ModifyCostOptions(options => { options.EnforceCostLimits = false; })
            .AddAllGraphQLTypes()
            .AddProjections()
            .AddFiltering()
            .AddSorting()
            .AddFluentValidation(options => { options.UseErrorMapper(ValidationError.Custom); })
            .DisableIntrospection(false)
            .InitializeOnStartup();

        return builder;
    }

    public static WebApplication MapGraphQLEndpoints(this WebApplication application)
    {
        application
            .MapNitroApp("/api/graphql/ui", "..")
            .WithOptions(new GraphQLToolOptions
            {
                Title = "Fenlevan Edge GraphQL",
                Enable = true,
                DisableTelemetry = true,
                GraphQLEndpoint = "/api/graphql",
                // The vehicle may be offline: the UI comes from the package, not from the web.
                ServeMode = GraphQLToolServeMode.Embedded
            });
        // Both the HTTP and the WebSocket endpoint allow anonymous requests.
        application.MapGraphQLHttp("/api/graphql").AllowAnonymous();
        application.MapGraphQLWebSocket("/api/graphql/ws").AllowAnonymous();

        return application;
    }

    private static IRequestExecutorBuilder AddAllGraphQLTypes(this IRequestExecutorBuilder builder)
    {
        // Get all extensions
        var assembly = typeof(HostApplicationBuilderExtensions).Assembly;
        // Candidates are classes deriving directly from ObjectTypeExtension<T> and non-abstract
        // classes marked ExtendObjectType for Query, Mutation or Subscription.
        var extraTypes = assembly.GetTypes().Where(t => IsGenericType(t, typeof(ObjectTypeExtension<>)) || t.IsGraphQlRootExtensionType());
        // GroupBy gives one group per key, so each root type is added once however many classes
        // extend it; classes keyed as Type only get their extensions added.
        foreach (var extGroup in extraTypes.GroupBy(GetExtensionType))
        {
            switch (extGroup.Key)
            {
                case GraphQLExtensionType.Query:
                    builder.AddQueryType();
                    break;
                case GraphQLExtensionType.Mutation:
                    builder.AddMutationType();
                    break;
                case GraphQLExtensionType.Subscription:
                    // Subscriptions need a pub/sub provider, so the in-memory one is added
                    // together with the Subscription root type.
                    builder
                        .AddInMemorySubscriptions()
                        .AddSubscriptionType();
                    break;
            }

            foreach (var type in extGroup)
            {
                builder.AddTypeExtension(type);
            }
        }
        
        // Types from other libraries
        var types = assembly.GetTypes().Where(t => t.ImplementsGenericType(typeof(ScalarType<,>)));
        // Scalars are found by walking base classes up to ScalarType<,>, so indirect subclasses
        // count too.
        foreach (var type in types)
        {
            builder.AddType(type);
        }

        // Sort, filter, object and input types are matched only on their immediate base type, so a
        // class two levels below the generic base is not picked up.
        var sortGraphTypes = assembly.GetTypes().Where(t => IsGenericType(t, typeof(SortInputType<>)));
        foreach (var sortGraphType in sortGraphTypes)
        {
            builder.AddType(sortGraphType);
        }

        var filterGraphTypes = assembly.GetTypes().Where(t => IsGenericType(t, typeof(FilterInputType<>)));
        foreach (var filterGraphType in filterGraphTypes)
        {
            builder.AddType(filterGraphType);
        }

        var objectGraphTypes = assembly.GetTypes().Where(t => IsGenericType(t, typeof(global::HotChocolate.Types.ObjectType<>)));
        foreach (var objectGraphType in objectGraphTypes)
        {
            builder.AddType(objectGraphType);
        }

        var inputObjectGraphTypes = assembly.GetTypes().Where(t => IsGenericType(t, typeof(InputObjectType<>)));
        foreach (var inputObjectGraphType in inputObjectGraphTypes)
        {
            builder.AddType(inputObjectGraphType);
        }

        return builder;
    }

    private static bool IsGenericType(this Type source, Type target)
    {
        // True only for a concrete class whose direct base is a constructed form of the given open
        // generic, e.g. a class deriving from ObjectType<VehicleType> matches
        // typeof(ObjectType<>).
        if (source is
            {
                IsClass: true, IsAbstract: false, BaseType: not null,
                BaseType.IsGenericType: true
            } &&
            source.BaseType.GetGenericTypeDefinition() == target)
        {
            return true;
        }

        return false;
    }

    private static bool ImplementsGenericType(this Type source, Type target)
    {
        // Implemented interfaces are checked first, then the type itself and each base class up to
        // object.
        foreach (var x in source.GetInterfaces())
        {
            if (x.IsGenericType && x.GetGenericTypeDefinition() == target)
            {
                return true;
            }
        }

        var currentType = source;
        
        while (currentType != null && currentType != typeof(object))
        {
            if (currentType.IsGenericType && currentType.GetGenericTypeDefinition() == target)
            {
                return true;
            }
            currentType = currentType.BaseType;
        }
                
        return false;
    }

    internal static bool IsGraphQlRootExtensionType(this Type type)
    {
        if (!type.IsClass || type.IsAbstract)
        {
            return false;
        }

        var attr = type.GetCustomAttribute<ExtendObjectTypeAttribute>();
        return attr is not null &&
               (attr.Name == OperationTypeNames.Query ||
                attr.Name == OperationTypeNames.Mutation ||
                attr.Name == OperationTypeNames.Subscription);
    }

    private static GraphQLExtensionType GetExtensionType(Type type)
    {
        var attr = type.GetCustomAttribute<ExtendObjectTypeAttribute>();
        if (attr is not null)
        {
            switch (attr.Name)
            {
                case OperationTypeNames.Query:
                    return GraphQLExtensionType.Query;
                case OperationTypeNames.Mutation:
                    return GraphQLExtensionType.Mutation;
                case OperationTypeNames.Subscription:
                    return GraphQLExtensionType.Subscription;
            }
        }

        // Classes without the attribute, or with one naming another type, fall under Type and get
        // no root type registered.
        return GraphQLExtensionType.Type;
    }

    private enum GraphQLExtensionType
    {
        Query,
        Mutation,
        Subscription,
        Type,
    }
}
