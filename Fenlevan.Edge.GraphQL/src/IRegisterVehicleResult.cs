using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IRegisterVehicleResult
{
    IRegisterVehicle_RegisterVehicle RegisterVehicle { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IRegisterVehicle_RegisterVehicle
{
    IRegisterVehicle_RegisterVehicle_Value Value { get; }

    IReadOnlyList<IRegisterVehicle_RegisterVehicle_Errors> Errors { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IRegisterVehicle_RegisterVehicle_Errors
{
    string Code { get; }

    string Message { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface IRegisterVehicle_RegisterVehicle_Value
{
    string? ClientId { get; }

    string? ClientSecret { get; }
}
#nullable restore
