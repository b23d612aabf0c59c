using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Models;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Fenlevan.Edge.Algorithm.Interfaces
{
    /// <summary>
    /// Produces 2D image features, or world features when point data comes alongside the image.
    /// </summary>
    public interface IFeatureExtractor
    {
        /// <summary>
        /// Extracts image features from an image loaded from file.
        /// </summary>
        /// <param name="filename">Path to the image file.</param>
        /// <returns>List of extracted image features.</returns>
        IReadOnlyList<ImageFeature> ExtractImageFeatures(string filename);

        /// <summary>
        /// Extracts image features from raw image data.
        /// </summary>
        /// <param name="imgBuffer">Image data in BGR format as a byte array.</param>
        /// <param name="width">Image width.</param>
        /// <param name="height">Image height.</param>
        /// <param name="channels">Number of image channels.</param>
        /// <returns>List of extracted image features.</returns>
        IReadOnlyList<ImageFeature> ExtractImageFeatures(byte[] imgBuffer, int width, int height, int channels);

        /// <summary>
        /// pointBuffer gives each pixel a 3D point; yaw is stored on every resulting WorldFeature.
        /// </summary>
        IReadOnlyList<WorldFeature> ExtractWorldFeatures
            (byte[] imgBuffer, float[] pointBuffer, int width, int height, int channels, float yaw);

        /// <summary>
        /// Features are moved into the world frame using the given camera pose.
        /// </summary>
        IReadOnlyList<WorldFeature> ExtractAndProjectWorldFeatures(
            byte[] imgBuffer, float[] pointsBuffer,
            Vector3 currentTranslation, Quaternion currentRotation,
            CameraIntrinsic intrinsic, int channels);
    }
}
