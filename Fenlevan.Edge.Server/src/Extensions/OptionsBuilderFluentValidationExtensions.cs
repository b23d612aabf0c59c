/*
 * Plugs FluentValidation validators into the options validation pipeline. ValidateFluently
 * registers a singleton IValidateOptions tied to the builder's name, and the options system calls
 * Validate when it builds those options. Validate resolves IValidator from a fresh scope on each
 * call and turns any errors into a failing result.
 */
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace Fenlevan.Edge.Server.Extensions;

internal static class OptionsBuilderFluentValidationExtensions
{
    public static OptionsBuilder<T> ValidateFluently<T>(this OptionsBuilder<T> optionsBuilder)
        where T : class
    {
        optionsBuilder.Services.AddSingleton<IValidateOptions<T>>(provider => new FluentValidationOptions<T>(optionsBuilder.Name, provider));
        return optionsBuilder;
    }

    private sealed class FluentValidationOptions<TOptions> : IValidateOptions<TOptions> where TOptions : class
    {
        private readonly string? name;
        private readonly IServiceProvider serviceProvider;

        public FluentValidationOptions(string? name, IServiceProvider serviceProvider)
        {
            this.name = name;
            this.serviceProvider = serviceProvider;
        }

        public ValidateOptionsResult Validate(string? name, TOptions options)
        {
            // A null name validates every named instance. A set name skips options built under any
            // other name.
            if (this.name != null && this.name != name)
            {
                return ValidateOptionsResult.Skip;
            }

            ArgumentNullException.ThrowIfNull(options);
            // The scope is disposed when the method returns, which also disposes scoped validators
            // resolved from it.
            using var scope = serviceProvider.CreateScope();

            // Throws when no IValidator is registered for the options type, so each options type
            // validated this way needs one.
            var validator = scope.ServiceProvider.GetRequiredService<IValidator<TOptions>>();
            var result = validator.Validate(options);
            if (result.IsValid)
            {
                return ValidateOptionsResult.Success;
            }

            // Each validation error message becomes one failure entry in the result.
            return ValidateOptionsResult.Fail(result.Errors.Select(e => e.ErrorMessage));
        }
    }
}
