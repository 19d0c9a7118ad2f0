using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: InternalsVisibleTo("ZalviRa.Dashboard.Tests")]
[assembly: InternalsVisibleTo("EmbeddedControl")]

/// <summary>
/// The library calls Module1 makes: OpenGL 1.x from opengl32, SwapBuffers from gdi32, the window
/// calls from user32 and the C runtime. Handles and sizes are 32-bit, as everywhere in Module1.
/// </summary>
internal unsafe partial class Module1
{
    [DllImport("opengl32.dll")]
    internal static extern void glAlphaFunc(uint func, float @ref);

    [DllImport("opengl32.dll")]
    internal static extern void glBegin(uint mode);

    [DllImport("opengl32.dll")]
    internal static extern void glBindTexture(uint target, uint texture);

    [DllImport("opengl32.dll")]
    internal static extern void glBlendFunc(uint sfactor, uint dfactor);

    [DllImport("opengl32.dll")]
    internal static extern void glClear(uint mask);

    [DllImport("opengl32.dll")]
    internal static extern void glClearColor(float red, float green, float blue, float alpha);

    [DllImport("opengl32.dll")]
    internal static extern void glClearDepth(double depth);

    [DllImport("opengl32.dll")]
    internal static extern void glColor3f(float red, float green, float blue);

    [DllImport("opengl32.dll")]
    internal static extern void glColor4f(float red, float green, float blue, float alpha);

    [DllImport("opengl32.dll")]
    internal static extern void glDepthFunc(uint func);

    [DllImport("opengl32.dll")]
    internal static extern void glDepthMask(byte flag);

    [DllImport("opengl32.dll")]
    internal static extern void glDisable(uint cap);

    [DllImport("opengl32.dll")]
    internal static extern void glEnable(uint cap);

    [DllImport("opengl32.dll")]
    internal static extern void glEnd();

    [DllImport("opengl32.dll")]
    internal static extern void glFlush();

    [DllImport("opengl32.dll")]
    internal static extern void glGetDoublev(uint pname, double* @params);

    [DllImport("opengl32.dll")]
    internal static extern uint glGetError();

    [DllImport("opengl32.dll")]
    internal static extern void glGetIntegerv(uint pname, int* @params);

    [DllImport("opengl32.dll")]
    internal static extern void glGetTexImage(uint target, int level, uint format, uint type, void* pixels);

    [DllImport("opengl32.dll")]
    internal static extern void glHint(uint target, uint mode);

    [DllImport("opengl32.dll")]
    internal static extern void glLineWidth(float width);

    [DllImport("opengl32.dll")]
    internal static extern void glLoadIdentity();

    [DllImport("opengl32.dll")]
    internal static extern void glMatrixMode(uint mode);

    [DllImport("opengl32.dll")]
    internal static extern void glPopMatrix();

    [DllImport("opengl32.dll")]
    internal static extern void glPushMatrix();

    [DllImport("opengl32.dll")]
    internal static extern void glRotatef(float angle, float x, float y, float z);

    [DllImport("opengl32.dll")]
    internal static extern void glScaled(double x, double y, double z);

    [DllImport("opengl32.dll")]
    internal static extern void glScalef(float x, float y, float z);

    [DllImport("opengl32.dll")]
    internal static extern void glShadeModel(uint mode);

    [DllImport("opengl32.dll")]
    internal static extern void glTexCoord2d(double s, double t);

    [DllImport("opengl32.dll")]
    internal static extern void glTexEnvf(uint target, uint pname, float param);

    [DllImport("opengl32.dll")]
    internal static extern void glTexEnvi(uint target, uint pname, int param);

    [DllImport("opengl32.dll")]
    internal static extern void glTexParameterf(uint target, uint pname, float param);

    [DllImport("opengl32.dll")]
    internal static extern void glTranslated(double x, double y, double z);

    [DllImport("opengl32.dll")]
    internal static extern void glTranslatef(float x, float y, float z);

    [DllImport("opengl32.dll")]
    internal static extern void glVertex3d(double x, double y, double z);

    [DllImport("opengl32.dll")]
    internal static extern void glVertex3f(float x, float y, float z);

    [DllImport("gdi32.dll")]
    internal static extern int SwapBuffers(HDC__* hdc);

    [DllImport("user32.dll")]
    internal static extern int DefWindowProcW(HWND__* hWnd, uint msg, uint wParam, int lParam);

    [DllImport("user32.dll")]
    internal static extern HWND__* SetFocus(HWND__* hWnd);

    /// <summary>
    /// Returns count * size zeroed bytes, or null; free releases them.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* calloc(nuint count, nuint size);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void free(void* memblock);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void abort();

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double tan(double x);
}
