/*
 * Matches query features to a fixed set of train features by nearest-neighbour search on their
 * float descriptors, using OpenCV's FLANN matcher through Python interop. Initialize copies the
 * train descriptors into a float32 numpy matrix, adds it to the matcher and trains it once.
 * FindGoodMatches then runs a two-nearest-neighbour search per query row and keeps matches that
 * pass a ratio test and an absolute distance cap. Every Python call runs under EnsureGIL,
 * Initialize must run before FindGoodMatches, and Python errors are logged with a formatted
 * traceback instead of thrown.
 */
using System.Text;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Models;
using Python.Runtime;

namespace Fenlevan.Edge.Algorithm.Interop.Modules;

public class FeatureMatcher<TQuery, TTrain> : IFeatureMatcher<TQuery, TTrain>
    where TQuery : IFeature 
    where TTrain : IFeature
{
    private readonly ILogger<FeatureMatcher<TQuery, TTrain>> _logger;
    private readonly PythonManager _manager;
    
    private readonly dynamic _np;
    private readonly dynamic _cv2;
    /// <summary>
    /// Set by Initialize and reused by every later match call.
    /// </summary>
    private dynamic _flann;
    private dynamic _fixedTrainDescs;
    private readonly dynamic _traceback;
    
    /// <summary>
    /// Indexed by the trainIdx values FLANN returns, so it must be the same list, in the same
    /// order, that was added to the matcher.
    /// </summary>
    private IReadOnlyList<TTrain> _trainFeatures;

    public FeatureMatcher(
        ILogger<FeatureMatcher<TQuery, TTrain>> logger,
        PythonManager manager,
        PythonModuleRegistry registry)
    {
        _logger = logger;
        _manager = manager;
        
        // Ensure GIL is held while accessing registry
        using (_manager.EnsureGIL())
        {
            _np = registry.Get("numpy");
            _cv2 = registry.Get("cv2");
            _traceback = registry.Get("traceback");
        }

    }

    public void Initialize(IReadOnlyList<TTrain> train)
    {
        try
        {
            // Handle null or empty list
            if (train == null || train.Count == 0)
            {
                _logger.LogWarning("No training features provided");
                _trainFeatures = Array.Empty<TTrain>();
                return;
            }
            
            // Store FULL train set (not sliced)
            _trainFeatures = train;

            using (_manager.EnsureGIL())
            {
                // FLANN KD-tree params
                PyDict indexParams = new PyDict();
                indexParams["algorithm"] = new PyInt(1);
                // trees is the number of parallel KD-trees; checks is how many leaves each search
                // visits, trading speed for accuracy.
                indexParams["trees"] = new PyInt(5);
                PyDict searchParams = new PyDict();
                searchParams["checks"] = new PyInt(50);

                _flann = _cv2.FlannBasedMatcher(indexParams, searchParams);

                // Build numpy array from train descriptors
                var trainDescList = train.Select(f => f.Descriptor).ToList();
                var trainDescMaybeFixed = Build2DArray(trainDescList);
                _fixedTrainDescs = _np.array(trainDescMaybeFixed, dtype: _np.float32);

                // Add only training data (no query!)
                _flann.add(new[] { _fixedTrainDescs });
                _flann.train();
            }

            _logger.LogInformation("FeatureMatcher initialized with fixed train set: {count}", train.Count);
        }
        catch (PythonException ex)
        {
            // An empty train list makes FindGoodMatches return an empty result instead of using a
            // half-built matcher.
            _trainFeatures = Array.Empty<TTrain>();
            string pyStackTrace;
            using (_manager.EnsureGIL())
            {
                dynamic tb = _traceback.format_exception(ex.Type, ex.Value, ex.Traceback);
                using (PyList lines = new PyList(tb))
                {
                    var builder = new StringBuilder();
                    foreach (PyObject line in lines)
                        builder.Append(line.ToString());
                    pyStackTrace = builder.ToString();
                }
            }
            _logger.LogError("Python error: {Message}\n{PyStackTrace}", ex.Message, pyStackTrace);
        }
    }
    

    public MatchResult<TQuery, TTrain> FindGoodMatches(IReadOnlyList<TQuery> query, float ratioThreshold = 0.65f, float acceptableDistance = 0.5f)
    {
        var result = new MatchResult<TQuery, TTrain>();

        // With no train features there is nothing to search, so the default unsuccessful result is
        // returned.
        if (_trainFeatures.Count == 0)
            return result;

        try
        {
            using (_manager.EnsureGIL())
            {
                // Build query array
                var queryDesc = Build2DArray(query.Select(f => f.Descriptor).ToList());
                var nqueryDesc = _np.array(queryDesc, dtype: _np.float32);

                // ratio-test
                dynamic knn = _flann.knnMatch(nqueryDesc, 2);
                var bestMatches = new List<dynamic>();

                foreach (var m in knn)
                {
                    dynamic m0 = m[0];
                    dynamic m1 = m[1];

                    // Keeps the best match only when it is clearly closer than the runner-up and
                    // also close in absolute terms; with the defaults, distances 0.3 and 0.6 pass
                    // because 0.3 < 0.65 × 0.6 = 0.39 and 0.3 < 0.5.
                    if ((float)m0.distance < ratioThreshold * (float)m1.distance &&
                        (float)m0.distance < acceptableDistance)
                    {
                        bestMatches.Add(m0);
                    }
                }

                if (bestMatches.Count == 0)
                    return result;

                // sort
                bestMatches.Sort((a, b) => ((float)a.distance).CompareTo((float)b.distance));

                result.MinDistance = (float)bestMatches.First().distance;
                result.MaxDistance = (float)bestMatches.Last().distance;
                // Mean of 1 - distance; for example, distances 0.2 and 0.4 give (0.8 + 0.6) / 2 =
                // 0.7.
                result.AverageScore = bestMatches.Select(m => 1f - (float)m.distance).Sum() / bestMatches.Count;
                result.Success = true;

                for (int i = 0; i < bestMatches.Count; i++)
                {
                    dynamic m = bestMatches[i];
                    int queryIdx = (int)m.queryIdx;
                    int trainIdx = (int)m.trainIdx;
                    // queryIdx and trainIdx are row indices into the arrays built in list order,
                    // so they map straight back to the feature objects.
                    result.Matches.Add((query[queryIdx], _trainFeatures[trainIdx]));
                }
            }
        }
        catch (PythonException ex)
        {
            string pyStackTrace;
            using (_manager.EnsureGIL())
            {
                dynamic tb = _traceback.format_exception(ex.Type, ex.Value, ex.Traceback);
                using (PyList lines = new PyList(tb))
                {
                    var builder = new StringBuilder();
                    foreach (PyObject line in lines)
                        builder.Append(line.ToString());
                    pyStackTrace = builder.ToString();
                }
            }
            _logger.LogError("Python error: {Message}\n{PyStackTrace}", ex.Message, pyStackTrace);
            // A fresh result hides any matches already added before the failure.
            return new MatchResult<TQuery, TTrain>();
        }

        return result;
    }

    /// <summary>
    /// Copies jagged descriptors into a rectangular matrix whose width comes from the first
    /// descriptor; longer rows are cut to that width.
    /// </summary>
    private static float[,] Build2DArray(List<float[]> descriptors)
    {
        try
        {
            int rows = descriptors.Count;
            int cols = descriptors[0].Length;
            float[,] array = new float[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    array[i, j] = descriptors[i][j];
                }
            }
            return array;
        }
        catch (Exception)
        {
        }

        // An empty list, or a row shorter than the first, throws inside the loop and ends here
        // with a 0 x 0 matrix.
        return new float[0, 0];
    }
}
