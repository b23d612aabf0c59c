/*
 * Quantizes a position and a yaw into a grid key. Record-struct equality lets features in the same
 * cell and the same yaw bin collide as dictionary keys, and PoseDriftCorrector keeps the
 * highest-scoring feature for each key.
 */
using System;

namespace Fenlevan.Edge.Algorithm.Models;


public readonly record struct VoxelKey(float X, float Y, float Z, float Yaw)
{
    public static VoxelKey Create(float x, float y, float z, float yaw, float dimensionSize, float headingSize)
    {
        float xBucket = CalculateBucket(x, dimensionSize);
        float yBucket = CalculateBucket(y, dimensionSize);
        float zBucket = CalculateBucket(z, dimensionSize);
        // Yaw uses floor with no half-bin offset: with a bin of 45, a yaw of 44 maps to 0, 45 maps
        // to 45, and -1 maps to -45.
        float yawBucket = (float)Math.Floor(yaw / headingSize) * headingSize;
        return new VoxelKey(xBucket, yBucket, zBucket, yawBucket);
    }

    private static float CalculateBucket(float value, float size)
    {
        // Rounds to the nearest multiple of size: with size 0.5, 0.74 gives floor(1.98)=1 and maps
        // to 0.5, while 0.76 gives floor(2.02)=2 and maps to 1.0.
        return (float)(Math.Floor((value + (size / 2)) / size) * size);
    }
};
