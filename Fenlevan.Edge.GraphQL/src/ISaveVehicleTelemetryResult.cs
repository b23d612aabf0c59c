using System.CodeDom.Compiler;
using System.Collections.Generic;

#nullable enable

namespace Fenlevan.Edge.GraphQL;

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleTelemetryResult
{
    ISaveVehicleTelemetry_SaveVehicleTelemetry SaveVehicleTelemetry { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleTelemetry_SaveVehicleTelemetry
{
    IReadOnlyList<ISaveVehicleTelemetry_SaveVehicleTelemetry_Errors> Errors { get; }
}
#nullable restore

#nullable enable

[GeneratedCode("StrawberryShake", "15.1.4.0")]
public interface ISaveVehicleTelemetry_SaveVehicleTelemetry_Errors
{
    string Code { get; }

    string Message { get; }
}
#nullable restore
