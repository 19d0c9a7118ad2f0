using System.Runtime.InteropServices;

/// <summary>
/// A 16-bit value that AssignHalf copies as raw bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 2)]
internal struct Half16
{
}

/// <summary>
/// Three floats: x at 0, y at 4 and z at 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct SizedBlock12
{
}

/// <summary>
/// One 32-bit pointer to a buffer that FreeOwnedBuffer deletes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct OwnedBuffer
{
}

/// <summary>
/// Four floats, 4 bytes apart.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct Vector4f
{
}

/// <summary>
/// Four Vector4f columns, 16 bytes apart.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct Matrix4f
{
}

/// <summary>
/// The anti-alias jitter helper; AdjustJitterBounds and GetJitterSampleCount read nothing from it.
/// </summary>
internal struct Jitter
{
}

/// <summary>
/// Six doubles: width, height, left, right, bottom, top.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct FrustumBounds
{
}

/// <summary>
/// The tile-rendering state; its offsets are listed by trGet and written by trNew.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 152)]
internal struct TileContext
{
}

/// <summary>
/// trGet parameters and the two row orders. trNew and trFrustumValues compare the row orders as
/// raw ints, 112 and 113.
/// </summary>
internal enum TRenum
{
    TR_TILE_WIDTH = 100,
    TR_TILE_HEIGHT,
    TR_TILE_BORDER,
    TR_IMAGE_WIDTH,
    TR_IMAGE_HEIGHT,
    TR_ROWS,
    TR_COLUMNS,
    TR_CURRENT_ROW,
    TR_CURRENT_COLUMN,
    TR_CURRENT_TILE_WIDTH,
    TR_CURRENT_TILE_HEIGHT,
    TR_ROW_ORDER,
    TR_TOP_TO_BOTTOM = 112,
    TR_BOTTOM_TO_TOP = 113
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HDC__
{
}

namespace std
{
    internal struct _Unchanged_checked_iterator_base_type_tag
    {
    }
}

namespace zalvira
{
    /// <summary>
    /// Viewport controls, laid out as Module1's Controls accessors read them.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 76)]
    internal struct Controls
    {
        [FieldOffset(4)] internal SizedBlock12 position;
        [FieldOffset(16)] internal SizedBlock12 target;
        [FieldOffset(28)] internal SizedBlock12 up;
        [FieldOffset(40)] internal float near;
        [FieldOffset(44)] internal float far;
        [FieldOffset(48)] internal float fov;
        [FieldOffset(52)] internal float width;
        [FieldOffset(56)] internal float height;
        [FieldOffset(60)] internal float ratio;
        [FieldOffset(64)] internal float x;
        [FieldOffset(68)] internal float y;
        [FieldOffset(72)] internal byte mode;
        [FieldOffset(73)] internal byte secondaryFlag;
    }

    /// <summary>
    /// The camera, laid out as Module1's Camera accessors read it.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 56)]
    internal struct Camera
    {
        [FieldOffset(4)] internal SizedBlock12 position;
        [FieldOffset(16)] internal SizedBlock12 target;
        [FieldOffset(28)] internal SizedBlock12 up;
        [FieldOffset(40)] internal float rotX;
        [FieldOffset(44)] internal float rotY;
        [FieldOffset(48)] internal float distance;
        [FieldOffset(52)] internal byte autoRotate;
        [FieldOffset(53)] internal byte orbiting;
        [FieldOffset(54)] internal byte zoom;
    }

    /// <summary>
    /// The window data. Handles and pointers are held as 32-bit ints, so this runs as x86 only.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 52)]
    internal struct OpenGLWindow
    {
        [FieldOffset(8)] internal int parent;
        [FieldOffset(12)] internal int hwnd;
        [FieldOffset(16)] internal int hdc;
        [FieldOffset(32)] internal int renderWidth;
        [FieldOffset(36)] internal int renderHeight;
        [FieldOffset(44)] internal int controls;
        [FieldOffset(48)] internal int camera;
    }
}
