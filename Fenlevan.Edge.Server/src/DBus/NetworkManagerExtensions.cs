/*
 * Extension methods that bind a D-Bus connection to the NetworkManager bus name and root object
 * path, then lazily stream devices and saved connection profiles. Each stream fetches the path
 * list once, then makes one further call per item as the caller iterates, and stops early when
 * cancellation is requested.
 */
using System.Runtime.CompilerServices;
using Fenlevan.Edge.Server.DBus.Login;
using Tmds.DBus.Protocol;
namespace Fenlevan.Edge.Server.DBus;
internal static class NetworkManagerExtensions
{
  public static NetworkManagerService CreateNetworkManagerService(
    this Tmds.DBus.Protocol.Connection connection
  ) => new (connection, "org.freedesktop.NetworkManager");

  public static NetworkManager CreateNetworkManager(
    this NetworkManagerService service
  ) => service.CreateNetworkManager("/org/freedesktop/NetworkManager");

  public static async IAsyncEnumerable<ObjectPath> GetDevicesAsync(
    this NetworkManager networkManager,
    Func<DeviceProperties, bool> predicate,
    [EnumeratorCancellation]CancellationToken cancellationToken = default
  )
  {
    foreach(var objectPath in await networkManager.GetDevicesAsync())
    {
      // Cancellation ends the sequence quietly instead of throwing, and is only checked between
      // items, not during a pending await.
      if(cancellationToken.IsCancellationRequested)
        break;

      var device = networkManager.Service.CreateDevice(objectPath);
      var deviceProperties = await device.GetPropertiesAsync();

      // Properties are fetched for every device, including those the predicate rejects.
      if(predicate(deviceProperties))
        yield return objectPath;
    }
  }

  public static async IAsyncEnumerable<(
    Connection,
    Dictionary<string, Dictionary<string, VariantValue>>
  )> ListConnectionSettingsAsync(
    this Settings settings,
    [EnumeratorCancellation] CancellationToken cancellationToken
  )
  {
    foreach(var connectionPath in await settings.ListConnectionsAsync())
    {
      if(cancellationToken.IsCancellationRequested)
        break;

      var connection = settings.Service.CreateConnection(connectionPath);
      var connSettings = await connection.GetSettingsAsync();

      yield return (connection, connSettings);
    }
  }
}
