using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Finds another running Dashboard and brings it forward, so only one copy runs.
    /// </summary>
    public static class ApplicationRunningHelper
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        /// <summary>
        /// The window message a second copy broadcasts; the running MainWindow restores itself on it.
        /// </summary>
        public static readonly uint m_uiMessage = RegisterWindowMessage("ZalviRa Dashboard Show");

        /// <summary>
        /// True when another process of this program is running.
        /// </summary>
        public static bool IsApplicationRunning()
        {
            Process current = Process.GetCurrentProcess();
            return Process.GetProcessesByName(current.ProcessName).Any(p => p.Id != current.Id);
        }

        public static void BringToFront(string title)
        {
            IntPtr handle = FindWindow(null, title);
            if (handle != IntPtr.Zero)
                SetForegroundWindow(handle);
        }

        public static void NotifyOtherInstance()
        {
            PostMessage(HWND_BROADCAST, m_uiMessage, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
