// Stand-in for HotChocolate.Data (not served): only the members the server calls. Projection on the
// in-memory lists the server returns means running the query, so [UseProjection] materializes it.
using System.Reflection;
using HotChocolate.Execution.Configuration;
using HotChocolate.Types;
using HotChocolate.Types.Descriptors;

namespace HotChocolate.Data
{
    public sealed class UseProjectionAttribute : ObjectFieldDescriptorAttribute
    {
        protected override void OnConfigure(IDescriptorContext context, IObjectFieldDescriptor descriptor, MemberInfo member)
            => descriptor.Use(next => async ctx =>
            {
                await next(ctx);
                if (ctx.Result is IQueryable queryable)
                {
                    ctx.Result = queryable.Cast<object?>().ToList();
                }
            });
    }
}

namespace HotChocolate.Data.Filters
{
    public class FilterInputType<T> : InputObjectType<T>;
}

namespace HotChocolate.Data.Sorting
{
    public class SortInputType<T> : InputObjectType<T>;
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class HotChocolateDataRequestExecutorBuilderExtensions
    {
        // No field of the schema filters or sorts, so these add no convention.
        public static IRequestExecutorBuilder AddProjections(this IRequestExecutorBuilder builder) => builder;

        public static IRequestExecutorBuilder AddFiltering(this IRequestExecutorBuilder builder) => builder;

        public static IRequestExecutorBuilder AddSorting(this IRequestExecutorBuilder builder) => builder;
    }
}
