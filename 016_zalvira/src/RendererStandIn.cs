// Stand-in for the native viewport renderer: the short-named helpers agl, ade, adb, adc and delete
// that Module1 calls. No renderer is here, so nothing is drawn; agl and delete manage memory.
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Allocates size bytes that delete frees.
    /// </summary>
    internal static void* agl(int size)
    {
        return (void*)Marshal.AllocHGlobal(size);
    }

    internal static void delete(void* block)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    /// <summary>
    /// Sets up the small viewport the axis gizmo is drawn in.
    /// </summary>
    internal static void ade(zalvira.OpenGLWindow* window, float x, float y, float width, float height, float zNear, float zFar)
    {
    }

    /// <summary>
    /// Draws the scene.
    /// </summary>
    internal static void adb(zalvira.OpenGLWindow* window)
    {
    }

    internal static void adb(zalvira.OpenGLWindow* window, double b, double e, [MarshalAs(UnmanagedType.U1)] bool g)
    {
    }

    /// <summary>
    /// Sets the viewport and the frustum.
    /// </summary>
    internal static void adc(zalvira.OpenGLWindow* window, int x, int y, int width, int height, double left, double right, double bottom, double top)
    {
    }
}
