/*
 * Shows a splash window while the dashboard context is initialised, then closes it from any
 * thread. BeginShow builds a fresh window, shows it unless minimized, and runs
 * Context.InitInstance. EndShow queues Close on that window's dispatcher, and only does so once
 * BeginShow has run.
 */
using System;
using System.Threading;
using System.Windows;
using Common.Logging;

namespace Dashboard.Dialogs
{
    /// <summary>
    /// Interaction logic for SplashScreenDialog.xaml
    /// </summary>
    public partial class SplashScreenDialog : Window
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SplashScreenDialog));
        public static SplashScreenDialog m_splashScreenDialog = new SplashScreenDialog();
        private static bool m_bisShowing = false;

        public static Window Instance
        {
            get { return m_splashScreenDialog; }
        }

        public static void BeginShow(bool minimized)
        {
            try {
                m_bisShowing = true;

                m_splashScreenDialog = new SplashScreenDialog();
                // When minimized, the window is created but never shown, yet context
                // initialisation still runs.
                if (!minimized)
                {
                    m_splashScreenDialog.Show();
                }

                Dashboard.Components.Context.InitInstance(true);
            } catch(Exception e) {
                log.Error("Error launching splash screen - " + e.Message);
            }
        }

        public static void EndShow()
        {
            if (m_bisShowing)
            {
                // BeginInvoke queues Close on the window's own UI thread and returns at once, so a
                // caller on another thread does not wait.
                m_splashScreenDialog.Dispatcher.BeginInvoke((ThreadStart)delegate
                {
                    m_splashScreenDialog.Close();
                }, new object[0]); 
            }
        }

        private SplashScreenDialog()
        {
            InitializeComponent();
        }
    }
}
