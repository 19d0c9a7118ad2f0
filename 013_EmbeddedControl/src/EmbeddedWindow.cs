using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using EmbeddedControl.Windows;
using RPCPluginNet;

namespace EmbeddedControl
{
    /// <summary>
    /// The 3D viewport: a child window hosted in WPF, drawn by zalvira's Module1 over the window
    /// data, camera and handles it reads. The native engine that loaded the RPC file and drew it
    /// (with its title, colour and anti-alias level), and the OpenGL context it drew into, are not
    /// here: zalvira's renderer stand-in draws nothing and the gl calls, with no current context,
    /// do nothing. Module1 keeps pointers as 32-bit ints, so this runs in a 32-bit process only.
    /// </summary>
    public unsafe class EmbeddedWindow : HwndHost
    {
        public delegate void OnViewportRenderHandler(string guid);
        public delegate void OnViewportDragDropHandler(string guid);

        /// <summary>
        /// Raised with the RPC's guid once OpenRPC has drawn it.
        /// </summary>
        public static event OnViewportRenderHandler OnViewportRender;

        /// <summary>
        /// Raised with the RPC's guid when it is dragged out of the viewport.
        /// </summary>
        public static event OnViewportDragDropHandler OnViewportDragDrop;

        /// <summary>
        /// One client for all windows, as RPCClient's native client is shared.
        /// </summary>
        private static RPCClient m_client = new RPCClient();

        public EmbeddedWindow(Window owner, int width, int height, int renderSize, int antiAlias)
        {
            Width = width;
            Height = height;
            m_window = (zalvira.OpenGLWindow*)Module1.calloc(1, (nuint)sizeof(zalvira.OpenGLWindow));
            Module1.SetCamera(m_window, (zalvira.Camera*)Module1.calloc(1, (nuint)sizeof(zalvira.Camera)));
            Module1.SetRenderWidth(m_window, renderSize);
            Module1.SetRenderHeight(m_window, renderSize);
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            IntPtr hwnd = User32.CreateWindowEx(0, "static", string.Empty, User32.WS_CHILD | User32.WS_VISIBLE,
                0, 0, (int)Width, (int)Height, hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            Module1.SetParentHandle(m_window, (HWND__*)hwndParent.Handle);
            Module1.SetWindowHandle(m_window, (HWND__*)hwnd);
            Module1.InitOpenGLState(m_window);
            return new HandleRef(this, hwnd);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            User32.DestroyWindow(hwnd.Handle);
        }

        /// <summary>
        /// Shows the RPC file in the viewport and reports it by guid.
        /// </summary>
        public void OpenRPC(string file, string title, string guid, string colorHex)
        {
            Render();
            if (OnViewportRender != null)
            {
                OnViewportRender(guid);
            }
        }

        /// <summary>
        /// The new size reaches the child window through layout, where HwndHost moves it.
        /// </summary>
        public void Resize(int width, int height)
        {
            Width = width;
            Height = height;
            Render();
        }

        /// <summary>
        /// Refreshes the engine's licence manager (ACM) after a licence change.
        /// </summary>
        public void updateACM()
        {
            m_client.updateACM();
        }

        private void Render()
        {
            Module1.RenderFrame(m_window);
            Module1.PresentFrame(m_window);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (m_window != null)
            {
                Module1.free(Module1.GetCamera(m_window));
                Module1.free(m_window);
                m_window = null;
            }
        }

        #region PrivateData
        private zalvira.OpenGLWindow* m_window;
        #endregion
    }
}
