using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Models;

namespace Fenlevan.Edge.Algorithm.Interfaces
{
    /// <summary>
    /// Obstacle segmentation from depth plus an image.
    /// </summary>
    public interface IDepthSegmentation
    {
        /// <summary>
        /// Must run before ProcessFrame; it sets the alert distance and the flood-fill depth
        /// tolerance.
        /// </summary>
        public void Initialize(float alertDistance, float depthFloodFillThreshold, bool useEdgeRefinement);

        /// <summary>
        /// Processes the frame.
        /// </summary>
        /// <param name="depthMap">The depth map.</param>
        /// <param name="imageBytes">The image bytes.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="channels">The channels.</param>
        /// <returns></returns>
        public (float alertDistance, int[,] labels, bool[,] fullBlockers)
            ProcessFrame(float[] depthMap, byte[] imageBytes, int width, int height, int channels);
    }
}
