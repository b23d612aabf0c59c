/*
 * Declares the two load detector kinds and how an engine reports its kind.
 */
namespace Fenlevan.Edge.Server.Modules.LoadDetection;

public enum LoadDetectorType
{
    InCab,
    OnForks,
}

public interface ILoadDetectionEngine
{
    LoadDetectorType Type { get; }
}
