// Stand-in device for the stereo camera SDK `sl`: an image or measure buffer in native memory, rows packed without padding.
using System.Runtime.InteropServices;

namespace sl;

public unsafe class Mat
{
    private void* _data;
    private int _width, _height, _bytes;

    public Mat(Resolution resolution, MAT_TYPE type, MEM mem = MEM.CPU) => Alloc(resolution, type);

    internal void Alloc(Resolution resolution, MAT_TYPE type)
    {
        var bytes = type == MAT_TYPE.MAT_32F_C1 || type == MAT_TYPE.MAT_8U_C4 ? 4 : 16;
        if (_data != null && _width == resolution.width && _height == resolution.height && _bytes == bytes) return;
        Free();
        (_width, _height, _bytes) = (resolution.width, resolution.height, bytes);
        _data = NativeMemory.AllocZeroed((nuint)(_width * _height * bytes));
    }

    public IntPtr GetPtr(MEM mem = MEM.CPU) => (IntPtr)_data;
    public int GetWidth() => _width;
    public int GetHeight() => _height;

    public void Free(MEM mem = MEM.BOTH)
    {
        NativeMemory.Free(_data);
        _data = null;
    }
}
