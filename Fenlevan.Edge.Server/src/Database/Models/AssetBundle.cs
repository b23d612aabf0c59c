using System.Text.Json;

using HotChocolate;

using Fenlevan.Edge.Server.Helpers;

namespace Fenlevan.Edge.Server.Database.Models;

public class AssetBundle : IEquatable<AssetBundle>
{
    public Guid Id { get; set; }
    public StorageObject Bundle { get; set; }

    /// <summary>
    /// Check if asset bundle is downloaded
    /// </summary>
    /// <returns></returns>
    public bool IsDownloaded() => BundleFile.Exists;

    /// <summary>
    /// Get path for site asset bundle storage
    /// </summary>
    /// <returns></returns>
    private string GetDirectory() => FileSystemHelper.GetAppDataDirectory("assetbundles", Id.ToString()).FullName;

    /// <summary>
    /// Path where asset bundle is stored.
    /// </summary>
    [GraphQLIgnore]
    public FileInfo BundleFile => new(System.IO.Path.Combine(GetDirectory(), Bundle!.FileName("bundle_")));

    /// <summary>
    /// Constructor for AssetBundle.
    /// </summary>
    public AssetBundle()
    {
    }

    /// <summary>
    /// Constructor for AssetBundle.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="url"></param>
    /// <param name="contentType"></param>
    /// <param name="eTag"></param>
    public AssetBundle(Guid id, string url, string? contentType, string? eTag)
    {
        Id = id;
        Bundle = new(url, contentType, eTag);
    }

    /// <summary>
    /// Download asset bundle from url.
    /// </summary>
    /// <param name="client"></param>
    /// <returns></returns>
    [GraphQLIgnore]
    public async Task DownloadAsync(HttpClient client, CancellationToken cancellationToken = default)
    {
        // The file name comes from the ETag hash. A changed ETag points to a new path and causes a
        // fresh download, while the same ETag skips it. Bundle must be set here, since BundleFile
        // dereferences it.
        if (IsDownloaded())
        {
            // No need to download again
            return;
        }

        var fileInfo = BundleFile;
        // The per-Id app data folder may not exist before the first download.
        if (!fileInfo.Directory!.Exists)
        {
            fileInfo.Directory.Create();
        }

        using var content = await client.GetStreamAsync(Bundle!.Url, cancellationToken);
        // The copy goes to a part file beside it, which takes the bundle's name only once complete,
        // so a copy that breaks off is not taken as downloaded. FileMode.Create truncates a part
        // file left by such a copy.
        var partFile = new FileInfo(fileInfo.FullName + ".part");
        using (var target = partFile.Open(FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
        {
            await content.CopyToAsync(target, cancellationToken);
        }

        partFile.MoveTo(fileInfo.FullName, true);
    }

    public override bool Equals(object? obj) => Equals(obj as AssetBundle);
    public bool Equals(AssetBundle? other)
    {
        // Bundle is a record, so it matches only when URL, content type and ETag all agree.
        return other is not null &&
               Id.Equals(other.Id) &&
               Bundle!.Equals(other.Bundle);
    }

    public override int GetHashCode() => HashCode.Combine(Id, Bundle);
}
