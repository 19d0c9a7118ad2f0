/*
 * Reads and writes fields at fixed byte offsets inside unmanaged blocks, wraps System.Math in
 * float helpers, copies small vector and matrix blocks, issues OpenGL drawing calls and drives a
 * tiled rendering context. Controls, Camera and OpenGLWindow are never touched through named
 * fields: each accessor adds a constant offset to the block pointer, so every method for one type
 * must agree on the same layout. Pointers kept inside these blocks (camera, controls, device
 * context, window handles, buffers) are stored in 4-byte int slots and widened back through nint
 * when read. The tiled context must be configured in order: trNew, then trTileSize before
 * trImageSize, then trOrtho, trFrustum or trPerspective. After that, trFrustumValues derives the
 * current tile's size and sub-frustum from the tile index held at byte 116.
 */
#pragma warning disable 1591

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Moves the 2-byte value by reading both sides as short, so the bit pattern is copied with no
    /// float conversion. Returns the destination so the call can be chained like an assignment.
    /// </summary>
    [SpecialName]
    internal static Half16* AssignHalf(Half16* half, Half16* s)
    {
        *((short*)half) = *((short*)s);
        return half;
    }

    /// <summary>
    /// Returns an alias into the Controls block, not a copy. The three position floats start at
    /// byte 4, so writes through the result change the Controls instance itself.
    /// </summary>
    internal static SizedBlock12* GetPositionPtr(zalvira.Controls* controls)
    {
        return ((SizedBlock12*)((byte*)controls+4));
    }

    /// <summary>
    /// The target floats occupy bytes 16 to 27, directly after the position floats. The result
    /// aliases the block just as GetPositionPtr's does.
    /// </summary>
    internal static SizedBlock12* GetTargetPtr(zalvira.Controls* controls)
    {
        return ((SizedBlock12*)((byte*)controls+16));
    }

    /// <summary>
    /// The up floats occupy bytes 28 to 39, the same bytes that SetUp writes one component at a
    /// time.
    /// </summary>
    internal static SizedBlock12* GetUpPtr(zalvira.Controls* controls)
    {
        return ((SizedBlock12*)((byte*)controls+28));
    }

    /// <summary>
    /// Writes the same three floats that GetPositionPtr exposes as one 12-byte block.
    /// </summary>
    internal static void SetPosition(zalvira.Controls* controls, float x, float y, float z)
    {
        *((float*)((byte*)controls+4)) = x;
        *((float*)((byte*)controls+8)) = y;
        *((float*)((byte*)controls+12)) = z;
    }

    internal static void SetTarget(zalvira.Controls* controls, float x, float y, float z)
    {
        *((float*)((byte*)controls+16)) = x;
        *((float*)((byte*)controls+20)) = y;
        *((float*)((byte*)controls+24)) = z;
    }

    /// <summary>
    /// Writes bytes 28, 32 and 36, ending just before the near value at byte 40.
    /// </summary>
    internal static void SetUp(zalvira.Controls* controls, float x, float y, float z)
    {
        *((float*)((byte*)controls+28)) = x;
        *((float*)((byte*)controls+32)) = y;
        *((float*)((byte*)controls+36)) = z;
    }

    /// <summary>
    /// Width sits at byte 52 and height at byte 56. The division runs in double and is narrowed to
    /// float, so 800 and 600 give about 1.3333. A height of 0 gives infinity or NaN instead of an
    /// exception.
    /// </summary>
    internal static float GetAspectRatio(zalvira.Controls* controls)
    {
        return (float)(*((float*)((byte*)controls+52))/(double)(*((float*)((byte*)controls+56))));
    }

    /// <summary>
    /// Near, far and field of view are consecutive floats at bytes 40, 44 and 48, between the up
    /// vector and the width.
    /// </summary>
    internal static float GetNear(zalvira.Controls* controls)
    {
        return *((float*)((byte*)controls+40));
    }

    internal static float GetFar(zalvira.Controls* controls)
    {
        return *((float*)((byte*)controls+44));
    }

    internal static float GetFov(zalvira.Controls* controls)
    {
        return *((float*)((byte*)controls+48));
    }

    /// <summary>
    /// Multiplies the stored width by the ratio at byte 60, so width 800 with ratio 0.5 returns
    /// 400. GetScaledHeight applies the same ratio to the height at byte 56.
    /// </summary>
    internal static float GetScaledWidth(zalvira.Controls* controls)
    {
        return (float)(*((float*)((byte*)controls+52))*(double)(*((float*)((byte*)controls+60))));
    }

    internal static float GetScaledHeight(zalvira.Controls* controls)
    {
        return (float)(*((float*)((byte*)controls+56))*(double)(*((float*)((byte*)controls+60))));
    }

    internal static float GetRatio(zalvira.Controls* controls)
    {
        return *((float*)((byte*)controls+60));
    }

    internal static void SetNear(zalvira.Controls* controls, float near)
    {
        *((float*)((byte*)controls+40)) = near;
    }

    internal static void SetFar(zalvira.Controls* controls, float far)
    {
        *((float*)((byte*)controls+44)) = far;
    }

    internal static void SetFov(zalvira.Controls* controls, float fov)
    {
        *((float*)((byte*)controls+48)) = fov;
    }

    /// <summary>
    /// Only stores the value. GetAspectRatio and the scaled sizes are computed on every read, so
    /// they follow new widths and heights without any refresh call.
    /// </summary>
    internal static void SetWidth(zalvira.Controls* controls, float width)
    {
        *((float*)((byte*)controls+52)) = width;
    }

    internal static void SetHeight(zalvira.Controls* controls, float height)
    {
        *((float*)((byte*)controls+56)) = height;
    }

    internal static void SetRatio(zalvira.Controls* controls, float ratio)
    {
        *((float*)((byte*)controls+60)) = ratio;
    }

    /// <summary>
    /// X and Y at bytes 64 and 68 are separate from the position vector at byte 4. Changing one
    /// does not affect the other.
    /// </summary>
    internal static void SetX(zalvira.Controls* controls, float x)
    {
        *((float*)((byte*)controls+64)) = x;
    }

    internal static void SetY(zalvira.Controls* controls, float y)
    {
        *((float*)((byte*)controls+68)) = y;
    }

    internal static float GetX(zalvira.Controls* controls)
    {
        return *((float*)((byte*)controls+64));
    }

    internal static float GetY(zalvira.Controls* controls)
    {
        return *((float*)((byte*)controls+68));
    }

    /// <summary>
    /// Mode is one byte at offset 72. Storing a C# bool writes 1 or 0 there.
    /// </summary>
    internal static void SetMode(zalvira.Controls* controls, [MarshalAs(UnmanagedType.U1)] bool mode)
    {
        *((bool*)((byte*)controls+72)) = mode;
    }

    /// <summary>
    /// Any nonzero byte counts as true, so a value other than 1 written into byte 72 still reads as
    /// set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetMode(zalvira.Controls* controls)
    {
        return *((byte*)((byte*)controls+72)) != 0;
    }

    /// <summary>
    /// The secondary flag is the byte right after mode, at offset 73, and is read with the same
    /// nonzero rule.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetSecondaryFlag(zalvira.Controls* controls)
    {
        return *((byte*)((byte*)controls+73)) != 0;
    }

    internal static void SetSecondaryFlag(zalvira.Controls* controls, [MarshalAs(UnmanagedType.U1)] bool @in)
    {
        *((bool*)((byte*)controls+73)) = @in;
    }

    /// <summary>
    /// Copies the three floats of v into vector one by one and returns the destination. The body
    /// matches CopyVector3Return.
    /// </summary>
    [SpecialName]
    internal static SizedBlock12* AssignVector3(SizedBlock12* vector, SizedBlock12* v)
    {
        *((float*)vector) = *((float*)v);
        *((float*)((byte*)vector+4)) = *((float*)((byte*)v+4));
        *((float*)((byte*)vector+8)) = *((float*)((byte*)v+8));
        return vector;
    }

    internal static SizedBlock12* ZeroVector3(SizedBlock12* vector)
    {
        *((float*)vector) = 0.0f;
        *((float*)((byte*)vector+4)) = 0.0f;
        *((float*)((byte*)vector+8)) = 0.0f;
        return vector;
    }

    /// <summary>
    /// Takes the square root in double and narrows the result to float. A negative input gives NaN
    /// rather than throwing.
    /// </summary>
    internal static float SqrtSingle(float _X)
    {
        return (float)global::System.Math.Sqrt((double)_X);
    }

    internal static float sqrt(float _X)
    {
        return SqrtSingle(_X);
    }

    /// <summary>
    /// Builds a symmetric perspective frustum from a vertical field of view in degrees. fovy*pi/360
    /// is half the angle in radians, and top is zNear times its tangent. For example, fovy 90,
    /// aspect 2 and zNear 1 give top about 1, bottom -1, left -2 and right 2. Six doubles are
    /// written in the order left, right, bottom, top, near, far, so frustumValues must point at 48
    /// writable bytes.
    /// </summary>
    internal static void ComputeFrustumValues(double fovy, double aspect, double zNear, double zFar, double* frustumValues)
    {
        double right;
        double left;
        double top = zNear*tan(fovy*3.14159265/360.0);
        double bottom = -top;
        left = bottom*aspect;
        right = top*aspect;
        *frustumValues = left;
        *((double*)((byte*)frustumValues+8)) = right;
        *((double*)((byte*)frustumValues+16)) = bottom;
        *((double*)((byte*)frustumValues+24)) = top;
        *((double*)((byte*)frustumValues+32)) = zNear;
        *((double*)((byte*)frustumValues+40)) = zFar;
    }

    /// <summary>
    /// Divides only the first four values (left, right, bottom and top) by scale, leaving near and
    /// far at bytes 32 and 40 unchanged. A scale of 2 halves the extents, and a scale of 0 yields
    /// infinities.
    /// </summary>
    internal static void ScaleFrustumValues(double* frustumValues, double scale)
    {
        *frustumValues = *frustumValues/scale;
        *((double*)((byte*)frustumValues+8)) = *((double*)((byte*)frustumValues+8))/scale;
        *((double*)((byte*)frustumValues+16)) = *((double*)((byte*)frustumValues+16))/scale;
        *((double*)((byte*)frustumValues+24)) = *((double*)((byte*)frustumValues+24))/scale;
    }

    /// <summary>
    /// The owned buffer is a single 4-byte slot that holds the pointer as an int.
    /// </summary>
    internal static OwnedBuffer* InitOwnedBuffer(OwnedBuffer* ownedBuffer, sbyte* _Ptr)
    {
        *((int*)ownedBuffer) = (int)_Ptr;
        return ownedBuffer;
    }

    /// <summary>
    /// The slot keeps its value after the delete. ReleaseOwnedBuffer is the method that zeroes it.
    /// </summary>
    internal static void FreeOwnedBuffer(OwnedBuffer* ownedBuffer)
    {
        delete((void*)*((int*)ownedBuffer));
    }

    internal static sbyte* GetOwnedBuffer(OwnedBuffer* ownedBuffer)
    {
        return (sbyte*)((nint)(*((int*)ownedBuffer)));
    }

    /// <summary>
    /// Returns the stored pointer and zeroes the slot, handing ownership to the caller. A later
    /// FreeOwnedBuffer on this slot then passes 0 to delete.
    /// </summary>
    internal static sbyte* ReleaseOwnedBuffer(OwnedBuffer* ownedBuffer)
    {
        sbyte* buffer;
        buffer = (sbyte*)((nint)(*((int*)ownedBuffer)));
        *((int*)ownedBuffer) = 0;
        return buffer;
    }

    /// <summary>
    /// Fills the three components from separate float pointers, then returns the destination.
    /// </summary>
    internal static SizedBlock12* CreateVector3FromComponents(SizedBlock12* vector, float* s1, float* s2, float* s3)
    {
        *((float*)vector) = *s1;
        *((float*)((byte*)vector+4)) = *s2;
        *((float*)((byte*)vector+8)) = *s3;
        return vector;
    }

    internal static SizedBlock12* CopyVector3Return(SizedBlock12* vector, SizedBlock12* v)
    {
        *((float*)vector) = *((float*)v);
        *((float*)((byte*)vector+4)) = *((float*)((byte*)v+4));
        *((float*)((byte*)vector+8)) = *((float*)((byte*)v+8));
        return vector;
    }

    /// <summary>
    /// Returns a pointer to the smaller operand rather than its value. Ties return _Left, and so
    /// does any comparison involving NaN, because the less-than test is then false.
    /// </summary>
    internal static double* MinDouble(double* _Left, double* _Right)
    {
        double* result;
        if (*_Right < *_Left)
        {
            result = _Right;
        }
        else
        {
            result = _Left;
        }

        return result;
    }

    /// <summary>
    /// Ties and NaN comparisons also return _Left here, because only a strictly larger _Right is
    /// chosen.
    /// </summary>
    internal static double* MaxDouble(double* _Left, double* _Right)
    {
        double* result;
        if (*_Left < *_Right)
        {
            result = _Right;
        }
        else
        {
            result = _Left;
        }

        return result;
    }

    /// <summary>
    /// Like MinDouble but for ints: ties return _Left.
    /// </summary>
    internal static int* MinInt(int* _Left, int* _Right)
    {
        int* result;
        if (*_Right < *_Left)
        {
            result = _Right;
        }
        else
        {
            result = _Left;
        }

        return result;
    }

    /// <summary>
    /// Computes 1/sqrt(x) in double. An x of 0 gives positive infinity and a negative x gives NaN.
    /// </summary>
    internal static float InverseSqrt(float* x)
    {
        return (float)(1.0/(double)sqrt(*x));
    }

    /// <summary>
    /// Forwards to the tagged overload with a default tag, which carries no data and is ignored
    /// there.
    /// </summary>
    internal static byte* GetUncheckedIteratorBase(byte** _It)
    {
        return GetUncheckedIteratorBaseWithTag(_It,default(std._Unchanged_checked_iterator_base_type_tag));
    }

    /// <summary>
    /// Adds every byte in [_First, _Last) to _Val and masks with 255, so the sum wraps modulo 256.
    /// Starting from 250 with bytes 3 and 5 gives 2. When _First equals _Last, _Val comes back
    /// unchanged.
    /// </summary>
    internal static byte SumBytes(byte* _First, byte* _Last, byte _Val)
    {
        for (; _First != _Last; _First = _First+1)
        {
            _Val = (byte)((_Val+(uint)*_First) & 255);
        }

        return _Val;
    }

    /// <summary>
    /// Reads the iterator slot as a 32-bit int and widens it to a byte pointer. The tag argument is
    /// not used.
    /// </summary>
    internal static byte* GetUncheckedIteratorBaseWithTag(byte** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return (byte*)((nint)(*((int*)_It)));
    }

    /// <summary>
    /// Evaluates in double and narrows to float, like the other single-precision wrappers below.
    /// </summary>
    internal static float cosf(float _X)
    {
        return (float)global::System.Math.Cos((double)_X);
    }

    internal static float sinf(float _X)
    {
        return (float)global::System.Math.Sin((double)_X);
    }

    internal static float cos(float _X)
    {
        return cosf(_X);
    }

    internal static float sin(float _X)
    {
        return sinf(_X);
    }

    /// <summary>
    /// Uses the same formula and the same 48-byte output order as ComputeFrustumValues.
    /// </summary>
    internal static void ComputePerspectiveFrustum(double fovy, double aspect, double zNear, double zFar, double* frustumValues)
    {
        double right;
        double left;
        double top = zNear*tan(fovy*3.14159265/360.0);
        double bottom = -top;
        left = bottom*aspect;
        right = top*aspect;
        *frustumValues = left;
        *((double*)((byte*)frustumValues+8)) = right;
        *((double*)((byte*)frustumValues+16)) = bottom;
        *((double*)((byte*)frustumValues+24)) = top;
        *((double*)((byte*)frustumValues+32)) = zNear;
        *((double*)((byte*)frustumValues+40)) = zFar;
    }

    /// <summary>
    /// OpenGLWindow keeps the controls pointer at byte 44 and the camera pointer at byte 48, each
    /// as a 4-byte int.
    /// </summary>
    internal static zalvira.Controls* GetControls(zalvira.OpenGLWindow* window)
    {
        return (zalvira.Controls*)((nint)(*((int*)((byte*)window+44))));
    }

    internal static zalvira.Camera* GetCamera(zalvira.OpenGLWindow* window)
    {
        return (zalvira.Camera*)((nint)(*((int*)((byte*)window+48))));
    }

    /// <summary>
    /// Overwrites the camera slot only. Whatever camera was stored before is left untouched.
    /// </summary>
    internal static void SetCamera(zalvira.OpenGLWindow* window, zalvira.Camera* cam)
    {
        *((int*)((byte*)window+48)) = (int)cam;
    }

    /// <summary>
    /// Clears the frame and resets the current matrix. The grid is drawn only when the camera's
    /// byte-52 flag, read through IsAutoRotate, is set.
    /// </summary>
    internal static void RenderFrame(zalvira.OpenGLWindow* window)
    {
        // Uses the same clear mask as ClearFrame, then loads identity so that each frame starts
        // from a fresh transform.
        glClear(16640);
        glLoadIdentity();
        if (IsAutoRotate((zalvira.Camera*)((nint)(*((int*)((byte*)window+48))))))
        {
            DrawGrid(window);
        }

    }

    /// <summary>
    /// Does the same clear and reset as RenderFrame, without the conditional grid.
    /// </summary>
    internal static void ClearFrame(zalvira.OpenGLWindow* window)
    {
        glClear(16640);
        glLoadIdentity();
    }

    internal static void NoOpRender(zalvira.OpenGLWindow* window)
    {
    }

    /// <summary>
    /// The caller receives the buffer. It holds the 16 matrix values in the column-major order that
    /// glGetDoublev writes.
    /// </summary>
    internal static double* GetModelViewMatrix(zalvira.OpenGLWindow* window)
    {
        double* matrix;
        // 128 bytes hold the 16 doubles of the 4x4 matrix that GL_MODELVIEW_MATRIX writes.
        matrix = (double*)agl(128);
        glGetDoublev(zalvira.OpenGL.GL_MODELVIEW_MATRIX,matrix);
        return matrix;
    }

    /// <summary>
    /// Draws 11 lines parallel to y and 11 parallel to x in the z = 0 plane, 2 units apart and
    /// spanning -10 to 10. With gridSize 10, i runs from -5 to 5, giving lines at x = -10, -8 … 10.
    /// glPopMatrix restores only the matrix, so lighting and line smoothing stay disabled
    /// afterwards.
    /// </summary>
    internal static void DrawGrid(zalvira.OpenGLWindow* window)
    {
        glPushMatrix();
        glTexEnvi(zalvira.OpenGL.GL_TEXTURE_ENV,zalvira.OpenGL.GL_TEXTURE_ENV_MODE,(int)zalvira.OpenGL.GL_DECAL);
        glDisable(zalvira.OpenGL.GL_LIGHTING);
        glDisable(zalvira.OpenGL.GL_LINE_SMOOTH);
        glLineWidth(1.0f);
        glBegin(zalvira.OpenGL.GL_LINES);
        // The colour is set once, inside glBegin, so every grid line is the same dark grey.
        glColor3f(0.1f,0.1f,0.1f);
        int gridSize;
        gridSize = 10;
        // Integer division of gridSize by 2 sets the index range, so an odd gridSize would drop
        // one step on each side.
        for (int i = -(gridSize/2); i <= gridSize/2; ++i)
        {
            glVertex3f(i*2,-(float)gridSize,0.0f);
            glVertex3f(i*2,(float)gridSize,0.0f);
        }

        for (int j = -(gridSize/2); j <= gridSize/2; ++j)
        {
            glVertex3f(-(float)gridSize,j*2,0.0f);
            glVertex3f((float)gridSize,j*2,0.0f);
        }

        glEnd();
        glPopMatrix();
    }

    /// <summary>
    /// Draws one closed 5 by 5 square in the x = 0 plane with a corner at the origin, at line width
    /// 2. The width and disabled lighting remain in effect after glPopMatrix.
    /// </summary>
    internal static void DrawAxes(zalvira.OpenGLWindow* window)
    {
        glTexEnvi(zalvira.OpenGL.GL_TEXTURE_ENV,zalvira.OpenGL.GL_TEXTURE_ENV_MODE,(int)zalvira.OpenGL.GL_DECAL);
        glPushMatrix();
        glDisable(zalvira.OpenGL.GL_LIGHTING);
        glMatrixMode(zalvira.OpenGL.GL_MODELVIEW);
        glLineWidth(2.0f);
        glBegin(zalvira.OpenGL.GL_LINE_LOOP);
        glVertex3f(0.0f,0.0f,0.0f);
        glVertex3f(0.0f,5.0f,0.0f);
        glVertex3f(0.0f,5.0f,5.0f);
        glVertex3f(0.0f,0.0f,5.0f);
        glEnd();
        glPopMatrix();
    }

    /// <summary>
    /// Draws three 1.5-unit segments from the origin: red along x, green along y and blue along z.
    /// The ade call with fixed arguments comes before the matrix push.
    /// </summary>
    internal static void DrawAxisGizmo(zalvira.OpenGLWindow* window)
    {
        glTexEnvi(zalvira.OpenGL.GL_TEXTURE_ENV,zalvira.OpenGL.GL_TEXTURE_ENV_MODE,(int)zalvira.OpenGL.GL_DECAL);
        ade(window,30.0f,4.0f,80.0f,80.0f,1.0f,10.0f);
        glPushMatrix();
        glDisable(zalvira.OpenGL.GL_LIGHTING);
        glMatrixMode(zalvira.OpenGL.GL_MODELVIEW);
        glLineWidth(2.0f);
        glBegin(zalvira.OpenGL.GL_LINES);
        glColor3f(1.0f,0.0f,0.0f);
        glVertex3f(0.0f,0.0f,0.0f);
        glVertex3f(1.5f,0.0f,0.0f);
        glColor3f(0.0f,1.0f,0.0f);
        glVertex3f(0.0f,0.0f,0.0f);
        glVertex3f(0.0f,1.5f,0.0f);
        glColor3f(0.0f,0.0f,1.0f);
        glVertex3f(0.0f,0.0f,0.0f);
        glVertex3f(0.0f,0.0f,1.5f);
        glEnd();
        glPopMatrix();
    }

    /// <summary>
    /// Order matters here. The gizmo (drawn when the camera's byte-53 flag is set) and the adb call
    /// must reach the back buffer before glFlush and SwapBuffers. The device context used for the
    /// swap is read from window byte 16.
    /// </summary>
    internal static void PresentFrame(zalvira.OpenGLWindow* window)
    {
        if (IsOrbiting((zalvira.Camera*)((nint)(*((int*)((byte*)window+48))))))
        {
            DrawAxisGizmo(window);
        }

        adb(window);
        glFlush();
        SwapBuffers((HDC__*)((nint)(*((int*)((byte*)window+16)))));
    }

    /// <summary>
    /// Swaps with the same device context at byte 16 but issues no glFlush or drawing first.
    /// </summary>
    internal static void SwapBuffersOnly(zalvira.OpenGLWindow* window)
    {
        SwapBuffers((HDC__*)((nint)(*((int*)((byte*)window+16)))));
    }

    /// <summary>
    /// Follows the PresentFrame sequence but passes b, e and g to adb and never swaps buffers, so
    /// presenting is left to the caller.
    /// </summary>
    internal static void RenderWithOffsets(zalvira.OpenGLWindow* window, double b, double e, [MarshalAs(UnmanagedType.U1)] bool g)
    {
        if (IsOrbiting((zalvira.Camera*)((nint)(*((int*)((byte*)window+48))))))
        {
            DrawAxisGizmo(window);
        }

        adb(window,b,e,g);
        glFlush();
    }

    /// <summary>
    /// Forwards all nine values to adc unchanged, then flushes.
    /// </summary>
    internal static void SetViewport(zalvira.OpenGLWindow* window, int x, int y, int width, int height, double left, double right, double bottom, double top)
    {
        adc(window,x,y,width,height,left,right,bottom,top);
        glFlush();
    }

    /// <summary>
    /// The window handle is stored at byte 12 and the parent handle at byte 8, both as 4-byte ints.
    /// </summary>
    internal static HWND__* GetWindowHandle(zalvira.OpenGLWindow* window)
    {
        return (HWND__*)((nint)(*((int*)((byte*)window+12))));
    }

    /// <summary>
    /// SetRenderWidth and SetRenderHeight only store the values at bytes 32 and 36. Nothing here
    /// reacts to them.
    /// </summary>
    internal static void SetRenderWidth(zalvira.OpenGLWindow* window, int w)
    {
        *((int*)((byte*)window+32)) = w;
    }

    internal static void SetRenderHeight(zalvira.OpenGLWindow* window, int h)
    {
        *((int*)((byte*)window+36)) = h;
    }

    /// <summary>
    /// The three NoOp setters accept the same arguments as the Controls setters but change nothing.
    /// </summary>
    internal static void NoOpSetPosition(zalvira.OpenGLWindow* window, float x, float y, float z)
    {
    }

    internal static void NoOpSetTarget(zalvira.OpenGLWindow* window, float x, float y, float z)
    {
    }

    internal static void NoOpSetUp(zalvira.OpenGLWindow* window, float x, float y, float z)
    {
    }

    internal static void SetParentHandle(zalvira.OpenGLWindow* window, HWND__* parent)
    {
        *((int*)((byte*)window+8)) = (int)parent;
    }

    internal static void SetWindowHandle(zalvira.OpenGLWindow* window, HWND__* parent)
    {
        *((int*)((byte*)window+12)) = (int)parent;
    }

    /// <summary>
    /// Sets state that later drawing relies on: white clear colour, depth testing with LEQUAL,
    /// alpha blending and alpha testing. It needs a current GL context and always returns 1.
    /// </summary>
    internal static int InitOpenGLState(zalvira.OpenGLWindow* window)
    {
        glEnable(zalvira.OpenGL.GL_TEXTURE_2D);
        glShadeModel(zalvira.OpenGL.GL_SMOOTH);
        glClearColor(1.0f,1.0f,1.0f,0.0f);
        glClearDepth(1.0);
        glEnable(zalvira.OpenGL.GL_DEPTH_TEST);
        glDepthFunc(zalvira.OpenGL.GL_LEQUAL);
        glHint(zalvira.OpenGL.GL_PERSPECTIVE_CORRECTION_HINT,zalvira.OpenGL.GL_NICEST);
        glEnable(zalvira.OpenGL.GL_BLEND);
        glBlendFunc(zalvira.OpenGL.GL_SRC_ALPHA,zalvira.OpenGL.GL_ONE_MINUS_SRC_ALPHA);
        glDisable(zalvira.OpenGL.GL_CULL_FACE);
        // With GL_GREATER and 0.1, fragments whose alpha is 0.1 or less are discarded before
        // blending.
        glAlphaFunc(zalvira.OpenGL.GL_GREATER,0.1f);
        glEnable(zalvira.OpenGL.GL_ALPHA_TEST);
        return 1;
    }

    /// <summary>
    /// Handles message 641 itself and passes every other message to DefWindowProcW unchanged.
    /// </summary>
    internal static int WindowProc(HWND__* hwnd, uint message, uint wParam, int lParam)
    {
        switch (message)
        {
            case 641:
            {
                // Tests only the low 16 bits of wParam. A nonzero value moves keyboard focus to
                // hwnd, and 0 is returned without calling the default procedure.
                if (((ushort)(wParam & 65535)) > 0)
                {
                    SetFocus(hwnd);
                }

                return 0;
            }
            default:
            {
                return DefWindowProcW(hwnd,message,wParam,lParam);
            }
        }
    }

    /// <summary>
    /// No bounds check is made. The index is scaled by 4 bytes, so i = 2 reaches the last of the
    /// three floats and larger values point past the 12-byte block.
    /// </summary>
    internal static float* GetVector3Element(SizedBlock12* vector, uint i)
    {
        return ((float*)((byte*)vector+(int)(i*4)));
    }

    internal static float fabsf(float _X)
    {
        return (float)global::System.Math.Abs((double)_X);
    }

    internal static float acosf(float _X)
    {
        return (float)global::System.Math.Acos((double)_X);
    }

    internal static float atan2f(float _Y, float _X)
    {
        return (float)global::System.Math.Atan2((double)_Y,(double)_X);
    }

    /// <summary>
    /// C#'s % on doubles keeps the sign of _X, so fmodf(-5, 3) is -2. A _Y of 0 gives NaN.
    /// </summary>
    internal static float fmodf(float _X, float _Y)
    {
        return (float)((double)_X % (double)_Y);
    }

    internal static float abs(float _X)
    {
        return fabsf(_X);
    }

    /// <summary>
    /// acos returns NaN for inputs outside [-1, 1] instead of throwing.
    /// </summary>
    internal static float acos(float _X)
    {
        return acosf(_X);
    }

    internal static float atan2(float _Y, float _X)
    {
        return atan2f(_Y,_X);
    }

    internal static float fmod(float _X, float _Y)
    {
        return fmodf(_X,_Y);
    }

    /// <summary>
    /// The Camera layout is: position at byte 4, target at 16, up at 28, rotX at 40, rotY at 44,
    /// distance at 48, and flags at 52, 53 and 54.
    /// </summary>
    internal static float GetDistance(zalvira.Camera* camera)
    {
        return *((float*)((byte*)camera+48));
    }

    internal static void SetDistance(zalvira.Camera* camera, float distance)
    {
        *((float*)((byte*)camera+48)) = distance;
    }

    internal static float GetRotX(zalvira.Camera* camera)
    {
        return *((float*)((byte*)camera+40));
    }

    internal static void SetRotX(zalvira.Camera* camera, float rotX)
    {
        *((float*)((byte*)camera+40)) = rotX;
    }

    internal static float GetRotY(zalvira.Camera* camera)
    {
        return *((float*)((byte*)camera+44));
    }

    internal static void SetRotY(zalvira.Camera* camera, float rotY)
    {
        *((float*)((byte*)camera+44)) = rotY;
    }

    /// <summary>
    /// The doubles are narrowed to float, so digits beyond single precision are lost.
    /// </summary>
    internal static void SetPosition(zalvira.Camera* camera, double x, double y, double z)
    {
        *((float*)((byte*)camera+4)) = (float)x;
        *((float*)((byte*)camera+8)) = (float)y;
        *((float*)((byte*)camera+12)) = (float)z;
    }

    /// <summary>
    /// Copies lookat into the position floats at byte 4. The method name describes where the vector
    /// goes, not what the parameter is called.
    /// </summary>
    internal static void SetPositionVector(zalvira.Camera* camera, SizedBlock12* lookat)
    {
        CopyVector3Return((SizedBlock12*)((byte*)camera+4),lookat);
    }

    /// <summary>
    /// Copies the camera's position out into the caller's v and returns v, so the caller owns the
    /// storage.
    /// </summary>
    internal static SizedBlock12* GetPositionVector(zalvira.Camera* camera, SizedBlock12* v)
    {
        AssignVector3(v,(SizedBlock12*)((byte*)camera+4));
        return v;
    }

    internal static void SetTargetPosition(zalvira.Camera* camera, double x, double y, double z)
    {
        *((float*)((byte*)camera+16)) = (float)x;
        *((float*)((byte*)camera+20)) = (float)y;
        *((float*)((byte*)camera+24)) = (float)z;
    }

    internal static void SetTargetVector(zalvira.Camera* camera, SizedBlock12* lookat)
    {
        CopyVector3Return((SizedBlock12*)((byte*)camera+16),lookat);
    }

    internal static SizedBlock12* GetTargetVector(zalvira.Camera* camera, SizedBlock12* v)
    {
        AssignVector3(v,(SizedBlock12*)((byte*)camera+16));
        return v;
    }

    internal static void SetUpPosition(zalvira.Camera* camera, double x, double y, double z)
    {
        *((float*)((byte*)camera+28)) = (float)x;
        *((float*)((byte*)camera+32)) = (float)y;
        *((float*)((byte*)camera+36)) = (float)z;
    }

    internal static void SetUpVector(zalvira.Camera* camera, SizedBlock12* lookat)
    {
        CopyVector3Return((SizedBlock12*)((byte*)camera+28),lookat);
    }

    internal static SizedBlock12* GetUpVector(zalvira.Camera* camera, SizedBlock12* v)
    {
        AssignVector3(v,(SizedBlock12*)((byte*)camera+28));
        return v;
    }

    /// <summary>
    /// The byte-52 flag also decides whether RenderFrame draws the grid.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAutoRotate(zalvira.Camera* camera)
    {
        return *((byte*)((byte*)camera+52)) != 0;
    }

    internal static void SetAutoRotate(zalvira.Camera* camera, [MarshalAs(UnmanagedType.U1)] bool onoff)
    {
        *((bool*)((byte*)camera+52)) = onoff;
    }

    /// <summary>
    /// The byte-53 flag decides whether PresentFrame and RenderWithOffsets draw the axis gizmo.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOrbiting(zalvira.Camera* camera)
    {
        return *((byte*)((byte*)camera+53)) != 0;
    }

    internal static void SetOrbiting(zalvira.Camera* camera, [MarshalAs(UnmanagedType.U1)] bool onoff)
    {
        *((bool*)((byte*)camera+53)) = onoff;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsZoomEnabled(zalvira.Camera* camera)
    {
        return *((byte*)((byte*)camera+54)) != 0;
    }

    internal static void SetZoomEnabled(zalvira.Camera* camera, [MarshalAs(UnmanagedType.U1)] bool onoff)
    {
        *((bool*)((byte*)camera+54)) = onoff;
    }

    /// <summary>
    /// SetPositionComponents and SetPositionCopy have the same body as SetPosition for Camera,
    /// writing bytes 4, 8 and 12.
    /// </summary>
    internal static void SetPositionComponents(zalvira.Camera* camera, double x, double y, double z)
    {
        *((float*)((byte*)camera+4)) = (float)x;
        *((float*)((byte*)camera+8)) = (float)y;
        *((float*)((byte*)camera+12)) = (float)z;
    }

    internal static void SetPositionCopy(zalvira.Camera* camera, double x, double y, double z)
    {
        *((float*)((byte*)camera+4)) = (float)x;
        *((float*)((byte*)camera+8)) = (float)y;
        *((float*)((byte*)camera+12)) = (float)z;
    }

    internal static float* GetVector4Element(Vector4f* vector, uint i)
    {
        return ((float*)((byte*)vector+(int)(i*4)));
    }

    /// <summary>
    /// Fills four consecutive floats, 16 bytes in all, from four separate pointers.
    /// </summary>
    internal static Vector4f* CreateVector4FromComponents(Vector4f* vector, float* s0, float* s1, float* s2, float* s3)
    {
        *((float*)vector) = *s0;
        *((float*)((byte*)vector+4)) = *s1;
        *((float*)((byte*)vector+8)) = *s2;
        *((float*)((byte*)vector+12)) = *s3;
        return vector;
    }

    /// <summary>
    /// Integers above 2^24 cannot all be held exactly as float, so 16777217 becomes 16777216.
    /// </summary>
    internal static SizedBlock12* CreateVector3FromInts(SizedBlock12* vector, int* x, int* y, int* z)
    {
        *((float*)vector) = (float)(*x);
        *((float*)((byte*)vector+4)) = (float)(*y);
        *((float*)((byte*)vector+8)) = (float)(*z);
        return vector;
    }

    /// <summary>
    /// Adds in place, component by component; vector holds the sum afterwards.
    /// </summary>
    internal static SizedBlock12* AddVector3(SizedBlock12* vector, SizedBlock12* v)
    {
        *((float*)vector) = (float)((*((float*)vector))+(double)(*((float*)v)));
        *((float*)((byte*)vector+4)) = (float)((*((float*)((byte*)vector+4)))+(double)(*((float*)((byte*)v+4))));
        *((float*)((byte*)vector+8)) = (float)((*((float*)((byte*)vector+8)))+(double)(*((float*)((byte*)v+8))));
        // Returns the updated left operand, so the caller can chain further operations on the sum.
        return vector;
    }

    /// <summary>
    /// Writes the same narrowed scalar into all three components.
    /// </summary>
    internal static SizedBlock12* SetVector3FromScalar(SizedBlock12* vector, double* s)
    {
        *((float*)vector) = (float)(*s);
        *((float*)((byte*)vector+4)) = (float)(*s);
        *((float*)((byte*)vector+8)) = (float)(*s);
        return vector;
    }

    internal static float SqrtValue(float* x)
    {
        return sqrt(*x);
    }

    /// <summary>
    /// Multiplies by pi (rounded to float) divided by 180, computed in double, so 180 degrees gives
    /// about 3.1415927.
    /// </summary>
    internal static float DegreesToRadians(float* degrees)
    {
        return (float)((*degrees)*((double)((float)3.1415927410125732)/180.0));
    }

    internal static SizedBlock12* SetVector3FromInt(SizedBlock12* vector, int* s)
    {
        *((float*)vector) = (float)(*s);
        *((float*)((byte*)vector+4)) = (float)(*s);
        *((float*)((byte*)vector+8)) = (float)(*s);
        return vector;
    }

    internal static SizedBlock12* SetVector3FromDoubles(SizedBlock12* vector, double* x, double* y, double* z)
    {
        *((float*)vector) = (float)(*x);
        *((float*)((byte*)vector+4)) = (float)(*y);
        *((float*)((byte*)vector+8)) = (float)(*z);
        return vector;
    }

    /// <summary>
    /// Matrix4f is four consecutive 16-byte Vector4f columns, and column i starts at byte 16*i.
    /// Nothing checks i.
    /// </summary>
    internal static Vector4f* GetMatrixColumnPtr(Matrix4f* matrix, uint i)
    {
        return ((Vector4f*)((byte*)matrix+(int)(i*16)));
    }

    /// <summary>
    /// Copies column by column, 64 bytes in all. The result is undefined if matrix and m partly
    /// overlap.
    /// </summary>
    internal static Matrix4f* CopyMatrix4(Matrix4f* matrix, Matrix4f* m)
    {
        CopyVector4((Vector4f*)matrix,GetMatrixColumn(m,0));
        CopyVector4((Vector4f*)((byte*)matrix+16),GetMatrixColumn(m,1));
        CopyVector4((Vector4f*)((byte*)matrix+32),GetMatrixColumn(m,2));
        CopyVector4((Vector4f*)((byte*)matrix+48),GetMatrixColumn(m,3));
        return matrix;
    }

    internal static float ArcCos(float* x)
    {
        return acos(*x);
    }

    internal static float ArcTan2(float* y, float* x)
    {
        return atan2(*y,*x);
    }

    internal static float SinValue(float* angle)
    {
        return sin(*angle);
    }

    internal static float CosValue(float* angle)
    {
        return cos(*angle);
    }

    /// <summary>
    /// Same arithmetic as GetVector3Element. Any index above 2 points outside the vector.
    /// </summary>
    internal static float* GetVector3ElementPtr(SizedBlock12* vector, uint i)
    {
        return ((float*)((byte*)vector+(int)(i*4)));
    }

    internal static float* GetVector4ElementPtr(Vector4f* vector, uint i)
    {
        return ((float*)((byte*)vector+(int)(i*4)));
    }

    [SpecialName]
    internal static Vector4f* AssignVector4(Vector4f* vector, Vector4f* v)
    {
        *((float*)vector) = *((float*)v);
        *((float*)((byte*)vector+4)) = *((float*)((byte*)v+4));
        *((float*)((byte*)vector+8)) = *((float*)((byte*)v+8));
        *((float*)((byte*)vector+12)) = *((float*)((byte*)v+12));
        return vector;
    }

    /// <summary>
    /// Clears all four floats, 16 bytes in total.
    /// </summary>
    internal static Vector4f* ZeroVector4(Vector4f* vector)
    {
        *((float*)vector) = 0.0f;
        *((float*)((byte*)vector+4)) = 0.0f;
        *((float*)((byte*)vector+8)) = 0.0f;
        *((float*)((byte*)vector+12)) = 0.0f;
        return vector;
    }

    internal static Vector4f* CopyVector4(Vector4f* vector, Vector4f* v)
    {
        *((float*)vector) = *((float*)v);
        *((float*)((byte*)vector+4)) = *((float*)((byte*)v+4));
        *((float*)((byte*)vector+8)) = *((float*)((byte*)v+8));
        *((float*)((byte*)vector+12)) = *((float*)((byte*)v+12));
        return vector;
    }

    internal static Vector4f* GetMatrixColumn(Matrix4f* matrix, uint i)
    {
        return ((Vector4f*)((byte*)matrix+(int)(i*16)));
    }

    /// <summary>
    /// vals holds tile width and height as doubles at bytes 0 and 8 (truncated to int here), then
    /// left, right, bottom and top at 16, 24, 32 and 40, which is the layout trFrustumValues
    /// writes. Each pair of edges shifts by dx or dy pixels converted to world units. For example,
    /// left -1, right 1 and width 200 give a pixel width of 0.01, so dx 0.5 moves both edges by
    /// -0.005. The jitter argument is not read.
    /// </summary>
    internal static void AdjustJitterBounds(Jitter* jitter, FrustumBounds* vals, double dx, double dy)
    {
        double pixelHeight;
        double pixelWidth;
        int height;
        int width = (int)(*((double*)vals));
        height = (int)(*((double*)((byte*)vals+8)));
        pixelWidth = (*((double*)((byte*)vals+24))-*((double*)((byte*)vals+16)))/(double)width;
        pixelHeight = (*((double*)((byte*)vals+40))-*((double*)((byte*)vals+32)))/(double)height;
        *((double*)((byte*)vals+16)) = *((double*)((byte*)vals+16))-dx*pixelWidth;
        *((double*)((byte*)vals+24)) = *((double*)((byte*)vals+24))-dx*pixelWidth;
        *((double*)((byte*)vals+32)) = *((double*)((byte*)vals+32))-dy*pixelHeight;
        *((double*)((byte*)vals+40)) = *((double*)((byte*)vals+40))-dy*pixelHeight;
    }

    /// <summary>
    /// Maps indices 0 to 7 onto 2, 3, 4, 5, 6, 8, 16 and 32. Any other index, including a negative
    /// one, yields 1. The jitter argument is not read.
    /// </summary>
    internal static int GetJitterSampleCount(Jitter* jitter, int index)
    {
        int count;
        if (index == 0)
        {
            count = 2;
        }
        else if (index == 1)
        {
            count = 3;
        }
        else if (index == 2)
        {
            count = 4;
        }
        else if (index == 3)
        {
            count = 5;
        }
        else if (index == 4)
        {
            count = 6;
        }
        else if (index == 5)
        {
            count = 8;
        }
        else if (index == 6)
        {
            count = 16;
        }
        else if (index == 7)
        {
            count = 32;
        }
        else
        {
            count = 1;
        }

        return count;
    }

    /// <summary>
    /// Columns at byte 112 are the ceiling of image width (byte 0) divided by tile interior width
    /// (byte 28), and rows at 108 are computed the same way from the heights at 4 and 32. For
    /// example, width 1000 with interior 256 gives (1000 + 255) / 256 = 4. The current tile index
    /// at 116 is reset to 0. An interior size of 0 throws DivideByZeroException.
    /// </summary>
    internal static void UpdateTileCounts(TileContext* tr)
    {
        if (tr == null)
        {
            return;
        }

        *((int*)((byte*)tr+112)) = (*((int*)tr)+*((int*)((byte*)tr+28))-1)/(*((int*)((byte*)tr+28)));
        *((int*)((byte*)tr+108)) = (*((int*)((byte*)tr+4))+*((int*)((byte*)tr+32))-1)/(*((int*)((byte*)tr+32)));
        *((int*)((byte*)tr+116)) = 0;
    }

    /// <summary>
    /// calloc zeroes all 152 bytes. Then the defaults are set: 256x256 tiles, border 0,
    /// bottom-to-top rows, and current tile -1. The interior sizes stay 0, so trTileSize has to run
    /// before trImageSize, which divides by them.
    /// </summary>
    internal static TileContext* trNew()
    {
        TileContext* tr;
        tr = (TileContext*)calloc(1,152);
        if (tr != null)
        {
            *((int*)((byte*)tr+20)) = 256;
            *((int*)((byte*)tr+24)) = 256;
            *((int*)((byte*)tr+36)) = 0;
            *((int*)((byte*)tr+104)) = (int)TRenum.TR_BOTTOM_TO_TOP;
            *((int*)((byte*)tr+116)) = -1;
        }

        return tr;
    }

    /// <summary>
    /// A null context is skipped. Otherwise the block from trNew is handed back to free.
    /// </summary>
    internal static void trDelete(TileContext* tr)
    {
        if (tr != null)
        {
            free((void*)tr);
        }

    }

    /// <summary>
    /// The interior size excludes the border on both sides, so width 256 with border 8 gives 240.
    /// The tile counts are then refreshed from the current image size.
    /// </summary>
    internal static void trTileSize(TileContext* tr, int width, int height, int border)
    {
        if (tr == null)
        {
            return;
        }

        *((int*)((byte*)tr+36)) = border;
        *((int*)((byte*)tr+20)) = width;
        *((int*)((byte*)tr+24)) = height;
        *((int*)((byte*)tr+28)) = width-border*2;
        *((int*)((byte*)tr+32)) = height-border*2;
        UpdateTileCounts(tr);
    }

    /// <summary>
    /// Stores the tile buffer's format, type and pointer at bytes 40, 44 and 48. Nothing here reads
    /// them back.
    /// </summary>
    internal static void trTileBuffer(TileContext* tr, uint format, uint type, void* image)
    {
        if (tr == null)
        {
            return;
        }

        *((int*)((byte*)tr+40)) = (int)format;
        *((int*)((byte*)tr+44)) = (int)type;
        *((int*)((byte*)tr+48)) = (int)image;
    }

    /// <summary>
    /// Storing a new image size recomputes rows and columns and resets the current tile to 0.
    /// </summary>
    internal static void trImageSize(TileContext* tr, int width, int height)
    {
        if (tr == null)
        {
            return;
        }

        *((int*)tr) = width;
        *((int*)((byte*)tr+4)) = height;
        UpdateTileCounts(tr);
    }

    /// <summary>
    /// The image buffer's format, type and pointer go to bytes 8, 12 and 16.
    /// </summary>
    internal static void trImageBuffer(TileContext* tr, uint format, uint type, void* image)
    {
        if (tr == null)
        {
            return;
        }

        *((int*)((byte*)tr+8)) = (int)format;
        *((int*)((byte*)tr+12)) = (int)type;
        *((int*)((byte*)tr+16)) = (int)image;
    }

    /// <summary>
    /// Returns 0 for a null context and for any unlisted parameter. Current row and column report
    /// -1 while the tile index is negative, which is the trNew state until the first count update.
    /// </summary>
    internal static int trGet(TileContext* tr, TRenum param)
    {
        if (tr == null)
        {
            return 0;
        }

        switch (param)
        {
            case TRenum.TR_TILE_WIDTH:
                return *((int*)((byte*)tr+20));
            case TRenum.TR_TILE_HEIGHT:
                return *((int*)((byte*)tr+24));
            case TRenum.TR_TILE_BORDER:
                return *((int*)((byte*)tr+36));
            case TRenum.TR_IMAGE_WIDTH:
                return *((int*)tr);
            case TRenum.TR_IMAGE_HEIGHT:
                return *((int*)((byte*)tr+4));
            case TRenum.TR_ROWS:
                return *((int*)((byte*)tr+108));
            case TRenum.TR_COLUMNS:
                return *((int*)((byte*)tr+112));
            case TRenum.TR_CURRENT_ROW:
                if (*((int*)((byte*)tr+116)) < 0)
                {
                    return -1;
                }

                return *((int*)((byte*)tr+128));
            case TRenum.TR_CURRENT_COLUMN:
                if (*((int*)((byte*)tr+116)) < 0)
                {
                    return -1;
                }

                return *((int*)((byte*)tr+132));
            case TRenum.TR_CURRENT_TILE_WIDTH:
                return *((int*)((byte*)tr+120));
            case TRenum.TR_CURRENT_TILE_HEIGHT:
                return *((int*)((byte*)tr+124));
            case TRenum.TR_ROW_ORDER:
                return *((int*)((byte*)tr+104));
        }

        return 0;
    }

    /// <summary>
    /// Values other than the two row orders are ignored, keeping the previous setting.
    /// </summary>
    internal static void trRowOrder(TileContext* tr, TRenum order)
    {
        if (tr == null)
        {
            return;
        }

        if (order == TRenum.TR_TOP_TO_BOTTOM || order == TRenum.TR_BOTTOM_TO_TOP)
        {
            *((int*)((byte*)tr+104)) = (int)order;
        }

    }

    /// <summary>
    /// Byte 52 marks the projection kind: 0 here, 1 in trFrustum. Both store the six bounds as
    /// doubles from byte 56 to byte 96.
    /// </summary>
    internal static void trOrtho(TileContext* tr, double left, double right, double bottom, double top, double zNear, double zFar)
    {
        if (tr == null)
        {
            return;
        }

        *((byte*)((byte*)tr+52)) = 0;
        *((double*)((byte*)tr+56)) = left;
        *((double*)((byte*)tr+64)) = right;
        *((double*)((byte*)tr+72)) = bottom;
        *((double*)((byte*)tr+80)) = top;
        *((double*)((byte*)tr+88)) = zNear;
        *((double*)((byte*)tr+96)) = zFar;
    }

    internal static void trFrustum(TileContext* tr, double left, double right, double bottom, double top, double zNear, double zFar)
    {
        if (tr == null)
        {
            return;
        }

        *((byte*)((byte*)tr+52)) = 1;
        *((double*)((byte*)tr+56)) = left;
        *((double*)((byte*)tr+64)) = right;
        *((double*)((byte*)tr+72)) = bottom;
        *((double*)((byte*)tr+80)) = top;
        *((double*)((byte*)tr+88)) = zNear;
        *((double*)((byte*)tr+96)) = zFar;
    }

    /// <summary>
    /// Computes the same symmetric frustum as ComputeFrustumValues, then passes the bounds to
    /// trFrustum instead of writing them to a buffer.
    /// </summary>
    internal static void trPerspective(TileContext* tr, double fovy, double aspect, double zNear, double zFar)
    {
        double right;
        double left;
        double top = zNear*tan(fovy*3.1415926500000002/360.0);
        double bottom = -top;
        left = bottom*aspect;
        right = top*aspect;
        trFrustum(tr,left,right,bottom,top,zNear,zFar);
    }

    /// <summary>
    /// Works out the row, column, pixel size and sub-frustum bounds of the tile at index 116 and
    /// writes them into the context and into vals. It does not advance the index.
    /// </summary>
    internal static void trFrustumValues(TileContext* tr, FrustumBounds* vals)
    {
        if (tr == null)
        {
            return;
        }

        // At index 0 or below, the counts are recomputed, which also moves a -1 index to 0. The
        // current GL viewport is saved as four ints at byte 136.
        if (*((int*)((byte*)tr+116)) <= 0)
        {
            UpdateTileCounts(tr);
            glGetIntegerv(zalvira.OpenGL.GL_VIEWPORT,(int*)((byte*)tr+136));
        }

        // TR_BOTTOM_TO_TOP numbers rows from the bottom, so tile index 0 is the bottom-left tile.
        // Example: 4 columns and tile index 6 give row 1, column 2.
        if (*((int*)((byte*)tr+104)) == (int)TRenum.TR_BOTTOM_TO_TOP)
        {
            *((int*)((byte*)tr+128)) = *((int*)((byte*)tr+116))/(*((int*)((byte*)tr+112)));
            *((int*)((byte*)tr+132)) = *((int*)((byte*)tr+116))%(*((int*)((byte*)tr+112)));
        }
        else if (*((int*)((byte*)tr+104)) == (int)TRenum.TR_TOP_TO_BOTTOM)
        {
            *((int*)((byte*)tr+128)) = *((int*)((byte*)tr+108))-*((int*)((byte*)tr+116))/(*((int*)((byte*)tr+112)))-1;
            *((int*)((byte*)tr+132)) = *((int*)((byte*)tr+116))%(*((int*)((byte*)tr+112)));
        }
        else
        {
            // Reached only when the stored row order is neither of the two recognised values.
            abort();
        }

        int tileHeight;
        int border = *((int*)((byte*)tr+36));
        // Every row but the last has the full tile height. The last row gets the leftover pixels
        // plus both borders: image height 600, interior 256 and border 0 give 3 rows and a last
        // height of 600 - 2*256 = 88.
        if (*((int*)((byte*)tr+128)) < *((int*)((byte*)tr+108))-1)
        {
            tileHeight = *((int*)((byte*)tr+24));
        }
        else
        {
            tileHeight = *((int*)((byte*)tr+4))-(*((int*)((byte*)tr+108))-1)*(*((int*)((byte*)tr+32)))+border*2;
        }

        int tileWidth;
        // Columns follow the same rule, using image width and interior width.
        if (*((int*)((byte*)tr+132)) < *((int*)((byte*)tr+112))-1)
        {
            tileWidth = *((int*)((byte*)tr+20));
        }
        else
        {
            tileWidth = *((int*)tr)-(*((int*)((byte*)tr+112))-1)*(*((int*)((byte*)tr+28)))+border*2;
        }

        *((int*)((byte*)tr+120)) = tileWidth;
        *((int*)((byte*)tr+124)) = tileHeight;
        *((double*)vals) = (double)tileWidth;
        *((double*)((byte*)vals+8)) = (double)tileHeight;
        // The tile's pixel start (column × interior width − border) is mapped proportionally onto
        // [left, right] across the full image width. For example, left -1, right 1, width 1000,
        // column 1 and interior 256 give -1 + 2*256/1000 = -0.488. The width and height just
        // stored in vals are the values AdjustJitterBounds reads.
        double left = *((double*)((byte*)tr+56))+(*((double*)((byte*)tr+64))-*((double*)((byte*)tr+56)))*(*((int*)((byte*)tr+132))*(*((int*)((byte*)tr+28)))-border)/(*((int*)tr));
        // The right edge adds the span covered by tileWidth pixels, border included, using the
        // same world-units-per-pixel scale.
        double right = left+(*((double*)((byte*)tr+64))-*((double*)((byte*)tr+56)))*tileWidth/(*((int*)tr));
        // The bottom and top edges use the same mapping along the vertical range with the tile's
        // row and interior height.
        double bottom = *((double*)((byte*)tr+72))+(*((double*)((byte*)tr+80))-*((double*)((byte*)tr+72)))*(*((int*)((byte*)tr+128))*(*((int*)((byte*)tr+32)))-border)/(*((int*)((byte*)tr+4)));
        double top = bottom+(*((double*)((byte*)tr+80))-*((double*)((byte*)tr+72)))*tileHeight/(*((int*)((byte*)tr+4)));
        *((double*)((byte*)vals+16)) = left;
        *((double*)((byte*)vals+24)) = right;
        *((double*)((byte*)vals+32)) = bottom;
        *((double*)((byte*)vals+40)) = top;
    }
}
