/*
 * Maps a FluentValidation failure on a GraphQL argument into a HotChocolate error, keeping its
 * code, message and field path and adding the rule's placeholder values under a "validation"
 * extension.
 */
using System.Text.Json;
using AppAny.HotChocolate.FluentValidation;
using FluentValidation.Results;
using HotChocolate;

namespace Fenlevan.Edge.Server.GraphQL;

public class ValidationError
{
    public const string ExtensionName = "validation";
        
    public static void Custom(IErrorBuilder errorBuilder, ErrorMappingContext mappingContext)
    {
        ValidationFailure validationFailure = mappingContext.ValidationFailure;
        // Sized for every placeholder plus the errorCode entry.
        var validationErrors = new Dictionary<string, object?>(validationFailure.FormattedMessagePlaceholderValues.Count + 1)
        {
            { "errorCode", validationFailure.ErrorCode }
        };
        
        foreach (var item in validationFailure.FormattedMessagePlaceholderValues)
        {
            // Keys become camelCase, e.g. ComparisonValue to comparisonValue; the indexer
            // overwrites rather than throws if a key collides with errorCode.
            validationErrors[JsonNamingPolicy.CamelCase.ConvertName(item.Key)] = item.Value;
        }
                
        errorBuilder
            .SetPath(mappingContext.MiddlewareContext.Path)
            .SetCode(mappingContext.ValidationFailure.ErrorCode)
            .SetMessage(mappingContext.ValidationFailure.ErrorMessage)
            .SetExtension(ExtensionName, validationErrors);
    }
}
