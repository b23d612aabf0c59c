namespace Fenlevan.Edge.Algorithm.Models
{
    /// <summary>
    /// Represents a feature point with 2D coordinates, confidence score, and optional descriptor.
    /// </summary>
    public interface IFeature
    {
        /// <summary>X coordinate of the feature in pixel space.</summary>
        float X { get; set; }

        /// <summary>Y coordinate of the feature in pixel space.</summary>
        float Y { get; set; }

        /// <summary>Confidence score or response strength of the feature detection.</summary>
        float Score { get; set; }

        /// <summary>
        /// Optional float array descriptor for matching purposes (e.g., SIFT, SURF, ORB embeddings).
        /// </summary>
        float[] Descriptor { get; set; }
    }
}
