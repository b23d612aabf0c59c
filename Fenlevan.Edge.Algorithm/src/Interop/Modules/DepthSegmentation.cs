/*
 * Wraps a Python depth-segmentation object built from the module named in the base constructor
 * call. Initialize must run first; it builds that object from the alert distance, flood-fill
 * threshold and edge-refinement flag. ProcessFrame passes one frame's depth map and image bytes to
 * it and turns its three outputs into a float, an int grid and a bool grid.
 */
using System;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Interfaces;

namespace Fenlevan.Edge.Algorithm.Interop.Modules;

public class DepthSegmentation : PythonModuleBase, IDepthSegmentation
{
    private readonly ILogger<DepthSegmentation> _logger;
    private dynamic _segmentor;
    private bool _initialized;

    public DepthSegmentation(ILogger<DepthSegmentation> logger, PythonManager manager) 
        : base(manager, "depth_segmentation_module.segmentor")
    {
        _logger = logger;
    }

    public void Initialize(float alertDistance, float depthFloodFillThreshold, bool useEdgeRefinement)
    {
        using var _ = _manager.EnsureGIL();
        _segmentor = _module.Value.DepthSegmentation(alertDistance, depthFloodFillThreshold, useEdgeRefinement);
        // Set only after the Python constructor returns, so a failed construction leaves
        // ProcessFrame throwing.
        _initialized = true;
    }

    public (float alertDistance, int[,] labels, bool[,] fullBlockers) ProcessFrame(float[] depthMap, byte[] imageBytes, int width, int height, int channels)
    {
        if (!_initialized)
        {
            throw new InvalidOperationException("Depth Segmentation is not initialized");
        }

        // The GIL stays held until the method returns, covering every element read in the loops
        // below.
        using var _ = _manager.EnsureGIL();
        dynamic segmentationOutputs = _segmentor.process_frame(depthMap, imageBytes, width, height, channels, false);
        float max_depth = (float)segmentationOutputs[0];
        dynamic edgeList = segmentationOutputs[1].tolist();
        // Height is the outer list's length and width the first row's, so every row is taken to be
        // that long.
        int h = edgeList.__len__();
        int w = edgeList[0].__len__();
        var edgeImage = new int[h, w];
        for (int i = 0; i < h; i++)
        {
            for (int j = 0; j < w; j++)
            {
                edgeImage[i, j] = (int)edgeList[i][j];
            }
        }

        dynamic closedAreaList = segmentationOutputs[2].tolist();
        h = closedAreaList.__len__();
        w = closedAreaList[0].__len__();
        var closedAreaImage = new bool[h, w];
        for (int i = 0; i < h; i++)
        {
            for (int j = 0; j < w; j++)
            {
                closedAreaImage[i, j] = (bool)closedAreaList[i][j];
            }
        }
        return (max_depth, edgeImage, closedAreaImage);
    }
}
