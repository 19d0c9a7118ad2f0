/*
 * Embeds a parameters dialog, shown through an RPCInstance, inside a WPF tool window. Once the
 * window has a native handle, OnSourceInitialized passes the handle of m_stack's HwndSource to
 * ShowParametersDialog and takes that handle's first child window. It wraps that child in a
 * ParamaeterDlg, adds it to m_stack, and then moves and resizes the outer window to fit the child.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using RPCPluginNet;
using EmbeddedControl.Windows;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace EmbeddedControl
{
	/// <summary>
	/// ParametersWindow.xaml 的交互逻辑
	/// </summary>
	public partial class ParametersWindow : Window
	{
        private static RPCPluginNet.RPCPlugin m_plugin = null;
        public ParametersWindow(RPCInstance rpc)
        {
            m_rpc = rpc;
            WindowStyle = WindowStyle.ToolWindow;
            InitializeComponent();
        }
        /// <summary>
        /// locX and locY are multiplied by the display scale before the window is moved.
        /// </summary>
        public ParametersWindow(RPCInstance rpc, int locX, int locY)
        {
            m_locX = locX;
            m_locY = locY;
            m_rpc = rpc;
            WindowStyle = WindowStyle.ToolWindow;
            InitializeComponent();
        }
        public IntPtr Handle()
        {
            IntPtr hwnd = (new WindowInteropHelper(this)).Handle;
            return hwnd;
        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The scale comes from the main window's device transform, for example 1.5 at 144 DPI,
            // and stays 1.0 when there is no presentation source.
            PresentationSource source = PresentationSource.FromVisual(Application.Current.MainWindow);
            double scale = 1.0;
            if (source != null)
            {
                scale = source.CompositionTarget.TransformToDevice.M11;
            }
            HwndSource hwndsource =
    PresentationSource.FromVisual(m_stack) as HwndSource;
            IntPtr parenthwnd = hwndsource.Handle;
            m_rpc.ShowParametersDialog(parenthwnd);
            User32.RECT rt;
            IntPtr hwnd = User32.GetWindow(parenthwnd, User32.GetWindow_Cmd.GW_CHILD);
            ParamaeterDlg pdlg = new ParamaeterDlg();
            // This must come before the Add below, because hosting calls BuildWindowCore, which
            // returns only this stored handle.
            pdlg.SetChildWindow(hwnd);
            m_stack.Children.Add(pdlg);
            if (User32.GetClientRect(hwnd, out rt))
            {
                int height = rt.Bottom - rt.Top;
                // Taller clients are capped, so a 300x500 client gives a 334x386 window, while a
                // 300x200 client gives 314x234.
                if (height > 362)
                {
                    User32.MoveWindow(parenthwnd, (int)(m_locX * scale), (int)(m_locY * scale),
                        rt.Right - rt.Left + 34, 386, true);
                }
                else
                {
                    User32.MoveWindow(parenthwnd, (int)(m_locX * scale), (int)(m_locY * scale),
                        rt.Right - rt.Left + 14, rt.Bottom - rt.Top + 34, true);
                }
            }
        }
        #region PrivateData
        int m_locX, m_locY;
        private RPCInstance m_rpc;
        #endregion
    }
    class ParamaeterDlg : HwndHost
    {
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            return new HandleRef(this, m_cHwnd);
        }
        /// <summary>
        /// The hosted window is not destroyed here.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
        }
        public void SetChildWindow(IntPtr cHwnd)
        {
            m_cHwnd = cHwnd;
        }
        #region PrivateData
        private IntPtr m_cHwnd;
        #endregion
    }
}
