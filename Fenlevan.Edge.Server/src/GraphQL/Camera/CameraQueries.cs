/*
 * Provides GraphQL query fields for cameras. Cameras matches the cameras the camera pool currently
 * reports with the stored configurations from the app state by serial number. It builds a default
 * configuration for any camera that has none and returns the list sorted by serial number.
 * CameraSettings exposes the stored configurations alone, for projection.
 */
using JetBrains.Annotations;
using Fenlevan.Edge.Server.Extensions;
using Fenlevan.Edge.Server.GraphQL.Camera.Models;
using Fenlevan.Edge.Server.Hardware.Models;
using Fenlevan.Edge.Server.StateManagement.Models;
using HotChocolate.Data;
using HotChocolate.Types;
using Fenlevan.Edge.Server.Hardware;
using Fenlevan.Edge.Server.StateManagement;

namespace Fenlevan.Edge.Server.GraphQL.Camera;

[ExtendObjectType(OperationTypeNames.Query)]
[UsedImplicitly(ImplicitUseTargetFlags.WithInheritors)]
public class CameraQueries
{
    [UseProjection]
    public async Task<List<CameraInformation>> Cameras(IAppState appState, [Service] CameraPool cameraPool, CancellationToken cancellationToken)
    {
        // ToDictionary throws if two stored configurations share a serial number. Stored
        // configurations whose camera is absent from the pool are not returned by Cameras.
        Dictionary<int, ICameraConfiguration?> serialNumberToConfigMapping = appState.CameraConfigurations
            .ToDictionary(x => x.SerialNumber);

        Dictionary<uint, CameraProperties> cameraProperties = cameraPool.GetAllCameraProperties();
        List<CameraInformation> result = new List<CameraInformation>();

        foreach (CameraProperties cameraProperty in cameraProperties.Values)
        {
            if (!serialNumberToConfigMapping.TryGetValue((int)cameraProperty.SerialNumber, out ICameraConfiguration? configuration))
            {
                // Positioning goes to at most one unconfigured camera, and only when neither a
                // stored configuration nor an already added camera has it. With no stored
                // positioning and two unconfigured cameras, the first gets true and the second
                // false.
                bool positioningEnabled = !serialNumberToConfigMapping.Values.Any(x => x.PositioningEnabled) && !result.Any(x => x.Settings.PositioningEnabled);
                configuration = new CameraConfiguration { SerialNumber = (int)cameraProperty.SerialNumber, PositioningEnabled = positioningEnabled };
            }
            result.Add(new CameraInformation(cameraProperty.SerialNumber, cameraProperty.Model.ToString(), configuration));
        }

        // Sorting makes the output order independent of the pool's dictionary order.
        return result.OrderBy(c => c.SerialNumber).ToList();
    }

    [UseProjection]
    public IQueryable<ICameraConfiguration?> CameraSettings(IAppState appState)
    {
        return appState.CameraConfigurations.AsQueryable();
    }
}
