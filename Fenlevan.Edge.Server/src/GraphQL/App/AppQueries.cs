/*
 * Publishes the server assembly's file version as a GraphQL query field.
 */
using JetBrains.Annotations;
using HotChocolate.Types;
using System.Reflection;

namespace Fenlevan.Edge.Server.GraphQL.App;

[ExtendObjectType(OperationTypeNames.Query)]
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class AppQueries
{
    public string GetAppVersion()
    {
        var fileVersion = typeof(Program).Assembly
               .GetCustomAttribute<AssemblyFileVersionAttribute>()?
               .Version;

        // An assembly without a file-version attribute yields an empty string rather than null.
        return fileVersion ?? string.Empty;
    }
}
