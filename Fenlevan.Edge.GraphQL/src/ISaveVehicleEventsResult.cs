using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleEventsResult
{
    ISaveVehicleEvents_SaveVehicleEvents SaveVehicleEvents { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleEvents_SaveVehicleEvents
{
    IReadOnlyList<ISaveVehicleEvents_SaveVehicleEvents_Errors> Errors { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleEvents_SaveVehicleEvents_Errors
{
    string Code { get; }

    string Message { get; }
}
#nullable restore
