/*
 * Checks authentication options with FluentValidation, requiring a non-empty authority that parses
 * as an absolute URI.
 */
using FluentValidation;

namespace Fenlevan.Edge.Server.Authentication;

internal class AuthenticationOptionsValidator : AbstractValidator<AuthenticationOptions>
{
    public AuthenticationOptionsValidator()
    {
        RuleFor(x => x.Authority)
            .NotEmpty().Must(IsAbsoluteUri).WithMessage("{PropertyName} must be an absolute Uri");
    }

    private bool IsAbsoluteUri(string? value)
    {
        // Null passes here, so a missing value is reported only by NotEmpty.
        if(value == null) return true;

        return Uri.TryCreate(value, UriKind.Absolute, out _);
    }
}
