/*
 * Wraps a Python ALIKED extractor object so that C# callers can turn an image, given as a file
 * path or a raw pixel buffer, into keypoints with a position, a score and a 64-float descriptor,
 * and optionally into world features. Every public path goes through ExtractFeatures. It pins
 * three preallocated managed byte arrays and exposes them to Python as float32 NumPy views. The
 * Python extract_into fills those views, and the first N entries are then copied into ImageFeature
 * objects. Python objects are touched only while the manager holds the GIL. The buffer overload
 * and both world-feature methods log any PythonException with its formatted Python traceback and
 * return an empty list.
 */
using System.Numerics;
using System.Text;
using Microsoft.Extensions.Logging;
using Fenlevan.Edge.Algorithm.Helpers;
using Fenlevan.Edge.Algorithm.Interfaces;
using Fenlevan.Edge.Algorithm.Models;
using Python.Runtime;

namespace Fenlevan.Edge.Algorithm.Interop.Modules;

/// <summary>
/// Represents an ALIKED feature extractor module implemented in Python that extracts
/// keypoints (Points) and their corresponding descriptors from images. This class
/// interfaces with the Python environment and provides C# methods to retrieve these
/// features for use in various computational or computer vision tasks.
/// </summary>
/// <remarks>
/// This module integrates with Python and uses libraries like NumPy for efficient
/// computational operations and memory handling. The `PythonModuleBase` functionality
/// must be ensured to locate the module correctly and initialize dependencies as needed.
/// It is primarily used when employing deep-learning methods for feature extraction.
/// </remarks>
public class FeatureExtractor : PythonModuleBase, IFeatureExtractor
{
    private ILogger<FeatureExtractor> _logger;

    // ---------- 常量配置 ----------
    private readonly int _maxKeypoints; // 1200
    private readonly int _descDim;      // 64

    // ---------- Python 对象缓存 ----------
    private readonly dynamic _extractor;
    private readonly dynamic _np;
    private readonly dynamic _cv2;
    private readonly dynamic _ctypes;
    /// <summary>
    /// Pointer-to-float ctypes type, built once in the constructor so that each CreateNumpyArray
    /// call only has to cast.
    /// </summary>
    private readonly dynamic _c_float_p;
    private readonly dynamic _np_ctypeslib;
    private readonly dynamic _pyTuple;
    private readonly dynamic _traceback;

    // ---------- 预分配托管内存 ----------
    private byte[] _ptsBuf;
    private byte[] _descBuf;
    private byte[] _scrBuf;

    public FeatureExtractor(
        ILogger<FeatureExtractor> logger,
        PythonManager manager,
        PythonModuleRegistry registry)
        : base(manager, "aliked_module.extractor")
    {
        _logger = logger;
        _maxKeypoints = 1200;
        _descDim = 64;

        // Registry lookups and creation of the extractor all touch Python objects, so they run
        // under the GIL.
        using (manager.EnsureGIL())
        {
            _np = registry.Get("numpy");
            registry.Get("numpy.ctypeslib");
            _cv2 = registry.Get("cv2");
            _ctypes = registry.Get("ctypes");

            _c_float_p = _ctypes.POINTER(_ctypes.c_float);
            dynamic builtins = registry.Get("builtins");
            // The Python tuple type is kept so that CreateNumpyArray can build the shape argument
            // NumPy expects.
            _pyTuple = builtins.tuple;
            _traceback = registry.Get("traceback");
            _np_ctypeslib = _np.ctypeslib;

            // 创建特征提取器实例
            _extractor = _module.Value.AlikedFeatureExtractor();

            // 预分配托管缓冲区
            int ptsSize = _maxKeypoints * 2 * sizeof(float);
            // Buffer sizes in bytes for the fixed capacity are 1200 × 2 × 4 = 9600 for points,
            // 1200 × 64 × 4 = 307200 for descriptors and 1200 × 4 = 4800 for scores. Each array is
            // allocated once and reused by every extraction on this instance.
            int descSize = _maxKeypoints * _descDim * sizeof(float);
            int scrSize = _maxKeypoints * sizeof(float);
            _ptsBuf = new byte[ptsSize];
            _descBuf = new byte[descSize];
            _scrBuf = new byte[scrSize];
        }
    }

    /// <summary>
    /// 将非托管内存暴露为 NumPy 数组（零拷贝）
    /// </summary>
    private dynamic CreateNumpyArray(nint ptr, int elements, dynamic dtype)
    {
        // 包装为 ctypes 指针
        dynamic raw_ptr = _ctypes.c_void_p(ptr.ToInt64());
        // Casting the address to float* makes the resulting array float32, so Python writes land
        // directly in the managed buffer behind ptr.
        dynamic typedPtr = _ctypes.cast(raw_ptr, _c_float_p);

        // 使用 numpy.ctypeslib.as_array 避免拷贝
        dynamic shape = _pyTuple(new int[] { elements });
        // The view does not own its memory and stays valid only while the caller keeps that buffer
        // pinned.
        return _np_ctypeslib.as_array(typedPtr, shape: shape);
    }

    /// <summary>
    /// 解析原始数组为 ImageFeature 列表
    /// </summary>
    public unsafe List<ImageFeature> ExtractFeatures(byte[] imgBuffer, int width, int height, int channels)
    {
        using (_manager.EnsureGIL())
        {
            // Pinning stops the garbage collector from moving the buffers while Python holds raw
            // addresses into them. The NumPy views must not outlive this block, which is why
            // results are copied out before it ends.
            fixed (byte* pPtsPtr = _ptsBuf, pDescPtr = _descBuf, pScrPtr = _scrBuf)
            {
                // 将分配的非托管内存暴露为 NumPy 数组（零拷贝）
                dynamic ptsArray = CreateNumpyArray((nint)pPtsPtr, _maxKeypoints * 2, _np.float32);
                dynamic descArray = CreateNumpyArray((nint)pDescPtr, _maxKeypoints * _descDim, _np.float32);
                dynamic scrArray = CreateNumpyArray((nint)pScrPtr, _maxKeypoints, _np.float32);

                // 直接调用核心提取方法，将结果填充到非托管内存中
                int numKeypoints = _extractor.extract_into(imgBuffer, width, height, channels,
                    ptsArray, descArray, scrArray,
                    _maxKeypoints, _descDim).As<int>();

                // 将结果解析为 ImageFeature 列表
                List<ImageFeature> features = new List<ImageFeature>(numKeypoints);
                // extract_into returns how many keypoints it wrote. Points are interleaved x,y
                // pairs and descriptors are consecutive 64-float rows, so for i = 3 X is
                // ptsBase[6], Y is ptsBase[7] and the descriptor spans floats 192 to 255.
                float* ptsBase = (float*)pPtsPtr;
                float* descBase = (float*)pDescPtr;
                float* scrBase = (float*)pScrPtr;

                // Only the first numKeypoints slots are read, and any slots past that count are
                // ignored.
                for (int i = 0; i < numKeypoints; i++)
                {
                    var f = new ImageFeature
                    {
                        X = ptsBase[i * 2],
                        Y = ptsBase[i * 2 + 1],
                        Score = scrBase[i],
                        Descriptor = GetDescriptorUnsafe(descBase, i, _descDim)
                    };
                    features.Add(f);
                }

                return features;
            }
        }
    }

    /// <summary>
    /// Copies one descriptor row into a new array so that each feature owns its data apart from the
    /// shared buffer, which later extractions reuse.
    /// </summary>
    private unsafe float[] GetDescriptorUnsafe(float* basePtr, int index, int dimension)
    {
        float[] descriptor = new float[dimension];
        for (int k = 0; k < dimension; k++)
        {
            descriptor[k] = basePtr[index * dimension + k];
        }

        return descriptor;
    }

    /// <summary>
    /// 从图像文件中提取特征点和描述符
    /// </summary>
    /// <param name="filename">图像文件的路径。</param>
    /// <returns>返回包含提取的特征点列表的对象。</returns>
    public IReadOnlyList<ImageFeature> ExtractImageFeatures(string filename)
    {
        using (_manager.EnsureGIL())
        {
            // IMREAD_UNCHANGED keeps the file's own channel layout, including a single gray plane.
            dynamic tempImg = _cv2.imread(filename, _cv2.IMREAD_UNCHANGED);
            // An unreadable file gives an empty result rather than an exception.
            if (tempImg == null || tempImg.ndim == null) return [];
            // Three-dimensional images go through the RGB-to-BGR conversion before extraction,
            // while 2-D grayscale images pass through unchanged.
            if (tempImg.ndim == 3) tempImg = _cv2.cvtColor(tempImg, _cv2.COLOR_RGB2BGR);

            int width = (int)tempImg.shape[1];
            int height = (int)tempImg.shape[0];
            // The channel count is read after conversion, so it matches the bytes actually sent,
            // and a 2-D array counts as one channel.
            int channel = tempImg.ndim == 3 ? (int)tempImg.shape[2] : 1;

            // A contiguous row-major copy makes the byte array height × width × channels long for
            // an 8-bit image, for example 480 × 640 × 3 = 921600.
            dynamic contiguousArray = _np.ascontiguousarray(tempImg);
            byte[] managedArray = contiguousArray.tobytes().As<byte[]>();

            // Python errors from this overload are not caught here and reach the caller.
            return ExtractFeatures(managedArray, width, height, channel);
        }
    }

    /// <summary>
    /// 从图像数据中提取特征点和描述符。
    /// </summary>
    /// <param name="imgBuffer">图像数据的字节数组。</param>
    /// <param name="width">图像的宽度。</param>
    /// <param name="height">图像的高度。</param>
    /// <param name="channels">图像的颜色通道数量。</param>
    /// <returns>返回包含提取的特征点列表的对象。</returns>
    public IReadOnlyList<ImageFeature> ExtractImageFeatures(byte[] imgBuffer, int width, int height, int channels)
    {
        // Python failures are logged and turned into an empty list, so a caller sees the same
        // result as for an image with no keypoints.
        try
        {
            return ExtractFeatures(imgBuffer, width, height, channels);
        }
        catch (PythonException pe)
        {
            string pyStackTrace;
            // Formatting the traceback calls into Python, so the GIL is taken again here, because
            // the one held inside ExtractFeatures was released when its using block unwound.
            using (_manager.EnsureGIL())
            {
                // format_exception returns a list of text lines, which are joined in order into
                // one string.
                dynamic tb = _traceback.format_exception(pe.Type, pe.Value, pe.Traceback);
                using (dynamic pyList = new PyList(tb))
                {
                    var sb = new StringBuilder();
                    foreach (PyObject item in pyList)
                        sb.Append(item);

                    pyStackTrace = sb.ToString();
                }
            }

            _logger.LogError("Python error: {Message}\n{PyStackTrace}", pe.Message, pyStackTrace);
        }

        // Reached only after a PythonException has been caught and logged.
        return [];
    }

    /// <summary>
    /// 从图像数据中提取特征点并将其映射到世界特征。
    /// </summary>
    /// <param name="imgBuffer">图像数据的字节数组。</param>
    /// <param name="pointBuffer">相关点云矩阵，点的顺序与图像的素值一致。</param>
    /// <param name="width">图像的宽度。</param>
    /// <param name="height">图像的高度。</param>
    /// <param name="channels">图像的颜色通道数量。</param>
    /// <param name="yaw">绕朝向的旋转角度。</param>
    /// <returns>返回包含提取的世界特征列表的对象。</returns>
    public IReadOnlyList<WorldFeature> ExtractWorldFeatures(byte[] imgBuffer, float[] pointBuffer, int width, int height,
        int channels, float yaw)
    {
        try
        {
            var imgFeatures = ExtractFeatures(imgBuffer, width, height, channels);

            // The helper receives the features together with the point buffer, the image size and
            // the yaw. Only PythonException is caught here, so other exceptions from the helper
            // propagate.
            return imgFeatures.ImageToWorldFeatures(pointBuffer, width, height, yaw);
        }
        catch (PythonException pe)
        {
            string pyStackTrace;
            using (_manager.EnsureGIL())
            {
                dynamic tb = _traceback.format_exception(pe.Type, pe.Value, pe.Traceback);
                using (dynamic pyList = new PyList(tb))
                {
                    var sb = new StringBuilder();
                    foreach (PyObject item in pyList)
                        sb.Append(item);

                    pyStackTrace = sb.ToString();
                }
            }

            _logger.LogError("Python error: {Message}\n{PyStackTrace}", pe.Message, pyStackTrace);
        }

        return [];
    }

    /// <summary>
    /// 根据图像数据和点云数据提取特征点并将其映射至世界坐标系
    /// </summary>
    /// <param name="imgBuffer">表示图像数据的字节数组</param>
    /// <param name="pointBuffer">包含点云数据的浮点数组</param>
    /// <param name="currentTranslation">当前世界坐标系的平移向量</param>
    /// <param name="currentRotation">当前世界坐标系的旋转四元数</param>
    /// <param name="intrinsic">相机内参，提供图像宽度和高度</param>
    /// <param name="channels">图像通道数</param>
    /// <returns>返回世界特征的集合</returns>
    public IReadOnlyList<WorldFeature> ExtractAndProjectWorldFeatures(byte[] imgBuffer, float[] pointBuffer,
        Vector3 currentTranslation, Quaternion currentRotation, CameraIntrinsic intrinsic, int channels)
    {
        try
        {
            // Width and height come from the intrinsic, so the image buffer is read with
            // intrinsic.ImageWidth × ImageHeight × channels.
            var imgFeatures = ExtractFeatures(imgBuffer, intrinsic.ImageWidth, intrinsic.ImageHeight, channels);

            // Unlike ExtractWorldFeatures, this passes the camera translation and rotation to the
            // helper instead of a yaw, with its final flag set to true.
            return imgFeatures.ImageToWorldFeatures(currentTranslation, currentRotation, pointBuffer,
                intrinsic.ImageWidth, intrinsic.ImageHeight, true);
        }
        catch (PythonException pe)
        {
            string pyStackTrace;
            using (_manager.EnsureGIL())
            {
                dynamic tb = _traceback.format_exception(pe.Type, pe.Value, pe.Traceback);
                using (dynamic pyList = new PyList(tb))
                {
                    var sb = new StringBuilder();
                    foreach (PyObject item in pyList)
                        sb.Append(item);

                    pyStackTrace = sb.ToString();
                }
            }

            _logger.LogError("Python error: {Message}\n{PyStackTrace}", pe.Message, pyStackTrace);
        }

        return [];
    }
}
