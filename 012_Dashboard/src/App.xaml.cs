using System;
using System.Windows;
using System.Windows.Markup;
using System.Globalization;
using Common.Logging;
using WinUtil;
using Dashboard.Helpers;
using Dashboard.Dialogs;
using Dashboard.Components;
using System.Threading;

namespace Dashboard
{
    public partial class App : Application
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(App));

        public bool DoHandle { get; set; }

        /// <summary>
        /// Startup order: update and cache check, single-instance exit, splash, login or saved
        /// account, then the main window. Any exception is logged here before being rethrown.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                base.OnStartup(e);

                // Runs before the single-instance check, so a second copy that exits straight away
                // still runs this and the cache check.
                PluginDownloaderAndInstaller.InstallDashboardUpdate(); 

                DirectoryHelper.ValidateImageCache();

                // Taken after the update install and cache check, so neither counts toward the
                // reported startup time.
                DateTime startTime = DateTime.Now;
                DateTime loginStartTime = DateTime.MinValue;
                DateTime loginEndTiem  = DateTime.MinValue;

                // Keeps the splash and login dialogs from ending the application when they close.
                // The mode changes to OnMainWindowClose only once the main window exists.
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

                if (ApplicationRunningHelper.IsApplicationRunning())
                {
                    ApplicationRunningHelper.BringToFront("ZalviRa Dashboard");
                    ApplicationRunningHelper.NotifyOtherInstance();

                    log.Debug("Application Running Exit!");

                    //Stop download thread
                    Dashboard.Helpers.PluginDownloaderAndInstaller.Stop(true);

                    // Shutdown does not end this method by itself, so the return is needed to skip
                    // the rest of startup.
                    Shutdown(1);
                    return;
                }

                bool startMinimizedArgumentSet = false;
                //The arguments passed to Dashboard at startup are examined
                //                system automatic launch (startup item) passes /StartMinimized
                foreach (string arg in e.Args)
                {
                    // Exact, case-sensitive match. Any other argument is ignored.
                    if (arg == "/StartMinimized")
                    {
                        startMinimizedArgumentSet = true;
                    } 
                }

                //set up exception handler
                AppDomain currentDomain = AppDomain.CurrentDomain;
                currentDomain.UnhandledException += UnhandledExceptions;

                // Set context language to current culture
                FrameworkElement.LanguageProperty.OverrideMetadata(
                    typeof(FrameworkElement),
                    new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

                // Show splash screen
                Dashboard.Dialogs.SplashScreenDialog.BeginShow(startMinimizedArgumentSet);

                // Wait for context to load
                while (Context.Current.Session == null)
                {
                    // Blocks this thread with no timeout until something else sets the session. If
                    // it never does, startup never continues.
                    System.Threading.Thread.Sleep(200);
                }

                LoginDialog loginWindow;
                if (!(bool)Context.Current.Session.StayLoggedIn)
                {
                    log.Info("Prompting login (StayLoggedIn preference is false)");
                    // Show login dialog
                    loginWindow = new LoginDialog();

                    // WPF only accepts an owner window that has already been shown, so the splash
                    // screen becomes the owner only while it is visible.
                    if (Dashboard.Dialogs.SplashScreenDialog.m_splashScreenDialog != null &&
                        Dashboard.Dialogs.SplashScreenDialog.m_splashScreenDialog.IsVisible)
                    {
                        loginWindow.Owner = Dashboard.Dialogs.SplashScreenDialog.m_splashScreenDialog;
                    }

                    loginWindow.ShowInTaskbar = false;
                    loginWindow.ShowActivated = false;

                    loginStartTime = DateTime.Now;

                    loginWindow.ShowDialog();

                    loginEndTiem = DateTime.Now;
                }
                else
                {
                    try
                    {
                        log.Info("Skipping login, loading most recent user (StayLoggedIn preference is true)");
                        Account.LoadPreviousAccount();
                    }
                    catch (Exception ex)
                    {
                        // Falls back to the same login flow used when StayLoggedIn is false.
                        log.Warn("Error loading previous user, must prompt for login - " + ex.Message);
                        // Show login dialog
                        loginWindow = new LoginDialog();

                        if (Dashboard.Dialogs.SplashScreenDialog.m_splashScreenDialog != null &&
                            Dashboard.Dialogs.SplashScreenDialog.m_splashScreenDialog.IsVisible)
                        {
                            loginWindow.Owner = Dashboard.Dialogs.SplashScreenDialog.m_splashScreenDialog;
                        }

                        loginWindow.ShowInTaskbar = false;
                        loginWindow.ShowActivated = false;

                        loginStartTime = DateTime.Now;

                        loginWindow.ShowDialog();

                        loginEndTiem = DateTime.Now;
                    }

                }

                // wait for the account to be ready in the context
                while (!Context.Current.AccountReady())
                {
                    // Same unbounded wait, polled once a second, until the account is ready.
                    System.Threading.Thread.Sleep(1000);
                }

                TimeSpan steppingTotal = DateTime.Now.Subtract(startTime);
                // If no dialog was shown, both values stay at MinValue and this is zero. Otherwise
                // login time is left out, e.g. 12 s total minus 5 s at the dialog reports 7 s.
                TimeSpan loginTotal = loginEndTiem.Subtract(loginStartTime);

                double elapsedStartupTime = (steppingTotal.TotalSeconds - loginTotal.TotalSeconds);

                ReportingHelper.ReportLoadTime(elapsedStartupTime);

                
                MainWindow mainWindow2 = new MainWindow();
                Application.Current.MainWindow = mainWindow2;

                // Show main window
                Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
                // From here on, closing this window ends the application.
                Application.Current.MainWindow = mainWindow2;

                if (startMinimizedArgumentSet)
                {
                    // Started by the startup item: shown minimized and kept out of the taskbar,
                    // then hidden.
                    mainWindow2.WindowState = System.Windows.WindowState.Minimized;
                    mainWindow2.ShowInTaskbar = false;
                    mainWindow2.Show();
                    mainWindow2.HideMainWindow();
                }
                else
                {
                    mainWindow2.Show();
                }

            }
            catch (Exception ex)
            {
                log.Error(String.Format("Application crashed - {0}", ex.ToString()));
                throw ex;
            }
        }

        static void UnhandledExceptions(Object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;

            //Check for web exceptions first...the beacon and DAO check the website in the background without the knowledge of the user.
            if (e.GetType() == typeof(System.Net.WebException))
            {
                // Only logged, with no dialog and no report offered. This check matches the exact
                // type only, unlike the dispatcher handler.
                log.Error("Web exception (beacon?) - " + e.ToString());
                return;
            }

            //Watch for ACMErrors, say they are running...doesn't appear to slow down the app.
            if (e.Message == "ACM is running")
            {
                // The counter limits the warning to the first occurrence, but every occurrence
                // still ends the process.
                Context.ERRORCODE_ACM_STILL_RUNNING++;
                if (Context.ERRORCODE_ACM_STILL_RUNNING == 1) //If more than 1, it could be 20+ errors
                {
                    MessageBox.Show("An older version of the ZalviRa Content Manager appears to be running, please shut down the process.", "ACM still running", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                Environment.Exit(-1); 
            }

            // Put the exception into the log
            log.Error("Unhandled Exception caught : " + e.ToString());

            // Show the exception message in a dialog.
            // By this point, nothing can really help the user continue. They have to restart.
            MessageBox.Show("Application is going to close! ", "Uncaught Exception");

            SendErrorReport dlg = new SendErrorReport(e, args); //set up a UI to send an error report
            dlg.Focus();
            bool result;
            // Reopens the report dialog for as long as it returns true. A false or unset result
            // ends the loop.
            do
            {
                result = dlg.ShowDialog() ?? false;
            } while (result);
            
            // Ends the process with -1 whether or not a report was sent.
            Environment.Exit(-1);
        }

        //DispatcherUnhandledException exception handle
        void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (e == null)
            {
                log.Error("Dispatcher hit, exception was null?!");
                return;
            }

            if (e.Exception != null && e.Exception.GetType() != null)
            {
                String exceptionMessage = e.Exception.GetType().ToString();
            }

            //Check for web exceptions first...the beacon and DAO check the website in the background without the knowledge of the user.
            if (e.Exception.GetType() == typeof(System.Net.WebException) ||
                (e.Exception.InnerException != null && e.Exception.InnerException.GetType() == typeof(System.Net.WebException)))
            {
                log.Error("Web exception (beacon?) - " + e.Exception.ToString());
                e.Handled = true;
                return;
            }

            //Watch for ACMErrors, say they are running...doesn't appear to slow down the app.
            if (e.Exception.Message == "ACM is running")
            {
                Context.ERRORCODE_ACM_STILL_RUNNING++;
                if (Context.ERRORCODE_ACM_STILL_RUNNING == 1) //If more than 1, it could be 20+ errors
                {
                    MessageBox.Show("An older version of the ZalviRa Content Manager appears to be running, please shut down the process.", "ACM still running", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                    
                Environment.Exit(-1); 
            }

            // Put the exception into the log
            log.Error("Dispatcher Unhandled Exception caught : " + e.Exception.ToString());

            // Show the exception message in a dialog. 
            // By this point, nothing can really help the user continue. They have to restart.
            MessageBox.Show("Application is going to close! ", "Uncaught Exception (Dispatcher)");

            // There are no UnhandledExceptionEventArgs on the dispatcher path, so null is passed.
            SendErrorReport dlg = new SendErrorReport(e.Exception, null);
            dlg.Focus();
            bool result;
            do
            {
                result = dlg.ShowDialog() ?? false;
            } while (result);
            Environment.Exit(-1);
        }

    }
}
