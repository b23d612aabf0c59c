// Stand-in for AppAny.HotChocolate.FluentValidation (not served): arguments marked [UseFluentValidation]
// are validated with the IValidator<T> from DI before the resolver runs; each failure becomes a GraphQL
// error through the configured error mapper.
using System.Reflection;
using FluentValidation;
using FluentValidation.Results;
using HotChocolate;
using HotChocolate.Execution.Configuration;
using HotChocolate.Resolvers;
using HotChocolate.Types;
using HotChocolate.Types.Descriptors;
using Microsoft.Extensions.DependencyInjection;

namespace AppAny.HotChocolate.FluentValidation;

public delegate void ErrorMapper(IErrorBuilder errorBuilder, ErrorMappingContext mappingContext);

public sealed record ErrorMappingContext(IMiddlewareContext MiddlewareContext, ValidationFailure ValidationFailure);

public sealed class FluentValidationOptions
{
    internal ErrorMapper ErrorMapper { get; private set; } = (builder, context) => builder.SetMessage(context.ValidationFailure.ErrorMessage);

    public FluentValidationOptions UseErrorMapper(ErrorMapper errorMapper)
    {
        ErrorMapper = errorMapper;
        return this;
    }
}

[AttributeUsage(AttributeTargets.Parameter)]
public sealed class UseFluentValidationAttribute : ArgumentDescriptorAttribute
{
    internal const string Key = "AppAny.FluentValidation";

    protected override void OnConfigure(IDescriptorContext context, IArgumentDescriptor descriptor, ParameterInfo parameter)
        => descriptor.Extend().Definition.ContextData[Key] = parameter.ParameterType;
}

public static class RequestExecutorBuilderExtensions
{
    public static IRequestExecutorBuilder AddFluentValidation(this IRequestExecutorBuilder builder, Action<FluentValidationOptions>? configure = null)
    {
        var options = new FluentValidationOptions();
        configure?.Invoke(options);
        return builder.UseField(next => async context =>
        {
            var errors = new List<IError>();
            foreach (var argument in context.Selection.Field.Arguments)
            {
                if (!argument.ContextData.TryGetValue(UseFluentValidationAttribute.Key, out var type) || type is not Type argumentType)
                {
                    continue;
                }

                var value = context.ArgumentValue<object?>(argument.Name);
                var validator = (IValidator?)context.Services.GetService(typeof(IValidator<>).MakeGenericType(argumentType));
                if (value is null || validator is null)
                {
                    continue;
                }

                var result = await validator.ValidateAsync(new ValidationContext<object>(value), context.RequestAborted);
                foreach (var failure in result.Errors)
                {
                    var errorBuilder = ErrorBuilder.New();
                    options.ErrorMapper(errorBuilder, new ErrorMappingContext(context, failure));
                    errors.Add(errorBuilder.Build());
                }
            }

            if (errors.Count == 0)
            {
                await next(context);
                return;
            }

            context.ReportError(errors[0]);
            foreach (var error in errors.Skip(1))
            {
                context.ReportError(error);
            }
        });
    }
}
