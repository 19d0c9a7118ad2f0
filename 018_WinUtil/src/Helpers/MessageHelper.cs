using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace WinUtil.Helpers
{
    /// <summary>
    /// Window messages to Revit: a message to Revit's main window wakes its message loop, so the
    /// add-in reads what the Dashboard has just sent over the pipe.
    /// </summary>
    public static class MessageHelper
    {
        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private const uint WM_NULL = 0x0000;

        /// <summary>
        /// Revit's main window found by the last SendRevitWindowMessage; IntPtr.Zero when Revit was
        /// not running.
        /// </summary>
        public static IntPtr RevitWindowPtr { get; private set; }

        /// <summary>
        /// Finds Revit's main window and posts it an empty message.
        /// </summary>
        public static void SendRevitWindowMessage()
        {
            Process revit = Process.GetProcessesByName("Revit").FirstOrDefault(p => p.MainWindowHandle != IntPtr.Zero);
            RevitWindowPtr = revit == null ? IntPtr.Zero : revit.MainWindowHandle;
            if (RevitWindowPtr != IntPtr.Zero)
                PostMessage(RevitWindowPtr, WM_NULL, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
