/*
 * A WPF window that lets a user either sign in to an existing account or register a new one,
 * binding its form content to itself so the fields edit the Account object while AccountStatus
 * selects which form applies. The constructor seeds Account from the last logged-in user, or a
 * blank account, then clears the password and resets terms acceptance. The login and create
 * buttons check the fields, show a spinner grid and run the service call on a fresh
 * BackgroundWorker. Its completion handler hides the spinner and either closes the window on
 * success or shows an error message. Clicking again while a worker runs, or closing the window,
 * requests cancellation. The focus handlers first ask Win32 whether one of this application's
 * windows is in the foreground before moving keyboard focus.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Common.Logging;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Controls;

using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Dashboard.Utility.Models;
using static ZalviRa.Dashboard.Utility.IntermediateServices;


namespace Dashboard.Dialogs
{
    /// <summary>
    /// Interaction logic for LoginDialog.xaml
    /// </summary>
    public partial class LoginDialog : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// One logger is shared by every instance of the dialog.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger( typeof( LoginDialog ) );

        /// <summary>
        /// Backing delegate for the PropertyChanged event; the custom add/remove accessors write it
        /// and OnPropertyChanged reads it.
        /// </summary>
        private PropertyChangedEventHandler hl;

        private AccountStatusEnum m_AccountStatus;
        private Account m_account;
        private bool m_termsOfUseAccepted;
        /// <summary>
        /// A new worker replaces this one for each login or create run, so only the most recent run
        /// can be cancelled or checked with IsBusy.
        /// </summary>
        private BackgroundWorker backgroundWorker;

        #region Properties

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe: combine the handler into a snapshot, then CompareExchange
            // installs the result only if hl still equals that snapshot. If another thread changed
            // hl in between, CompareExchange returns the newer value, and the loop retries with it
            // so neither change is lost.
            add
            {
                var original = hl;
                PropertyChangedEventHandler assumed;

                do
                {
                    assumed = original;
                    PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Combine( assumed, value );
                    original = System.Threading.Interlocked.CompareExchange( ref hl, newValue, assumed );
                }
                while( (object)original != (object)assumed );
            }
            // Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that is
            // not subscribed leaves the list as it was.
            remove
            {
                var original = hl;
                PropertyChangedEventHandler assumed;

                do
                {
                    assumed = original;
                    PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Remove( assumed, value );
                    original = System.Threading.Interlocked.CompareExchange( ref hl, newValue, assumed );
                }
                while( (object)original != (object)assumed );
            }
        }

        /// <summary>
        /// Gets and sets the account
        /// </summary>
        public Account Account
        {
            get
            {
                return m_account;
            }
            set
            {
                // The event is raised only when the assigned value differs, so re-assigning the
                // same account does not refresh the bindings.
                if( m_account != value )
                {
                    m_account = value;
                    OnPropertyChanged( "Account" );
                }
            }
        }

        /// <summary>
        /// Gets and sets the account status
        /// </summary>
        public AccountStatusEnum AccountStatus
        {
            get
            {
                return m_AccountStatus;
            }
            set
            {
                // Switching this value is what the bindings use to choose between the sign-in and
                // create-account forms; equal values raise nothing.
                if( m_AccountStatus != value )
                {
                    m_AccountStatus = value;
                    OnPropertyChanged( "AccountStatus" );
                }
            }
        }

        /// <summary>
        /// Gets or sets the terms of use being accepted
        /// </summary>
        public bool TermsOfUseAccepted
        {
            get
            {
                return m_termsOfUseAccepted;
            }
            set
            {
                // Presumably bound to the terms checkbox; the create handler reads it before
                // starting registration.
                if( m_termsOfUseAccepted != value )
                {
                    m_termsOfUseAccepted = value;
                    OnPropertyChanged( "TermsOfUseAccepted" );
                }
            }
        }

        #endregion
        
        #region Constructor

        /// <summary>
        /// Default constructor for the Login Window
        /// </summary>
        public LoginDialog()
        {
            InitializeComponent();
            // The focus logic in LoginDialog_Activated runs every time the window is activated,
            // not only the first time.
            this.Activated += new EventHandler(LoginDialog_Activated);

            try
            {
                // The stored last user pre-fills the form; when its email equals one fixed literal
                // address, a blank Accounts record is used instead.
                Account = new Account( AccountService.GetLastLoggedInUser( true ) );

                if( Account.Email == "you@email.com" )
                {
                    Account = new Account( new Accounts() );
                }
            }
            catch( Exception exc )
            {
                // Lookup failures are only logged. If the first Account construction threw,
                // Account is still null here and the block below supplies an empty one.
                log.Error("Could not retrieve last logged in user - " + exc.Message);
            }

            if( Account == null )
            {
                Account = new Account( new Accounts() );
                Account.Email = string.Empty;
            }

            // The password is never pre-filled, whichever account was loaded.
            Account.Password = string.Empty;
            TermsOfUseAccepted = false;

            AccountStatus = AccountStatusEnum.ExistingAccount;

            // Bindings inside the login content control resolve against this window's properties,
            // which is why the window implements INotifyPropertyChanged.
            w_contentcontrol_login.DataContext = this;

            // An idle worker is created up front so the IsBusy checks in the click handlers and in
            // Closing never meet a null field.
            backgroundWorker = new BackgroundWorker();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Focuses the email box when it is empty, otherwise the password box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void LoginDialog_Activated( object sender, EventArgs e )
        {
            log.Debug("Activate method Interop reports: " + IsApplicationActive());

            // The email box is looked up by name in the window's content; if it is missing or
            // empty it gets focus, otherwise focus goes to the password box.
            var control = Dashboard.Helpers.License.FindChild<TextBox>( this, "w_textbox_email" );

            if( control != null && string.IsNullOrEmpty ( control.Text ) )
            {
                control.Focus();
                Keyboard.Focus( control );
            }
            else
            {
                var passBox = Dashboard.Helpers.License.FindChild<PasswordBox>( this, "w_passwordbox_password" );

                if( passBox != null )
                {
                    passBox.Focus();

                    // Keyboard.Focus is called only when Focus() alone did not give the password
                    // box keyboard focus.
                    if( passBox.IsKeyboardFocused != true )
                    {
                        Keyboard.Focus( passBox );
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for when a text box becomes visible (is loaded)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_textbox_Loaded( object sender, RoutedEventArgs e )
        {
            // Focus is moved only while one of this application's windows is the foreground
            // window.
            if (IsApplicationActive() == true)
            {
                TextBox control = sender as TextBox;

                if( control != null && string.IsNullOrEmpty( control.Text ) )
                {
                    control.Focus();
                    Keyboard.Focus( control );
                }
            }
        }

        private void Window_Loaded( object sender, RoutedEventArgs e )
        {
            if (IsApplicationActive() == true)
            {
                // Activating the window raises Activated, which runs the email/password focus
                // choice in LoginDialog_Activated.
                this.Activate();
            }
        }

        /// <summary>
        /// Event Handler that is thrown when a property is changed
        /// </summary>
        /// <param name="property"></param>
        private void OnPropertyChanged( string property )
        {
            // Copying the delegate to a local means a concurrent unsubscribe between the null
            // check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler changedEvent = hl;

            if( changedEvent != null )
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs( property );
                changedEvent( this, args );
            }
        }

        /// <summary>
        /// Basic login button event; works process is conducted off the UI thread and the UI utilized BusyIndicator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_button_login_Click( object sender, RoutedEventArgs e )
        {
            // The same button starts a login when no worker is busy and requests cancellation when
            // one is.
            if( backgroundWorker.IsBusy == false )
            {
                // With an empty email or password the click does nothing and shows no message.
                if( string.IsNullOrEmpty( Account.Email ) == false && string.IsNullOrEmpty( Account.Password ) == false )
                {
                    w_grid_spinner.Visibility = Visibility.Visible;

                    // A fresh worker avoids also running the create-account handlers attached to
                    // an earlier worker.
                    backgroundWorker = new BackgroundWorker();
                    backgroundWorker.WorkerSupportsCancellation = true;
                    backgroundWorker.DoWork += new DoWorkEventHandler( loginWorker_DoWork );
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler( loginWorker_RunWorkerCompleted );
                    backgroundWorker.RunWorkerAsync();
                }
            }
            else
            {
                // DoWork checks CancellationPending only before calling Login, so a login call
                // already under way still runs to its end and completes normally.
                backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Event handler for the login button after a succesful login toggle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_button_loginToggle_Click( object sender, RoutedEventArgs e )
        {
            // Returning to the sign-in form keeps the typed email but clears the password.
            AccountStatus = AccountStatusEnum.ExistingAccount;

            Account.Password = String.Empty;
        }

        /// <summary>
        /// Event handler for the create account button after a succesful create account toggle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_button_createToggle_Click( object sender, RoutedEventArgs e )
        {
            // Every account field is cleared so the registration form starts empty.
            AccountStatus = AccountStatusEnum.NewAccount;

            Account.Email = String.Empty;
            Account.FirstName = String.Empty;
            Account.LastName = String.Empty;
            Account.Password = String.Empty;
            Account.ConfirmPassword = String.Empty;
        }

        /// <summary>
        /// Create account button; works process is conducted off the UI thread and the UI utilized BusyIndicator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_button_create_Click( object sender, RoutedEventArgs e )
        {
            if( backgroundWorker.IsBusy == false )
            {
                // Registration starts only when Account.Error reports no error text; otherwise the
                // click does nothing here.
                if( string.IsNullOrEmpty( Account.Error ) == true )
                {
                    if( TermsOfUseAccepted == true )
                    {
                        w_grid_spinner.Visibility = Visibility.Visible;

                        backgroundWorker = new BackgroundWorker();
                        backgroundWorker.WorkerSupportsCancellation = true;
                        backgroundWorker.DoWork += new DoWorkEventHandler( createAccountWorker_DoWork );
                        backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler( createAccountWorker_RunWorkerCompleted );
                        backgroundWorker.RunWorkerAsync();
                    }
                    else
                    {
                        MessageBox.Show( "You must accept the terms of service before continuing", "Terms of Service", MessageBoxButton.OK, MessageBoxImage.Exclamation );
                    }
                }
            }
            else
            {
                backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Reset the password to the account
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_button_resetpassword_Click( object sender, RoutedEventArgs e )
        {
            // Opens the URL stored under the URL_LogOn app setting with the system's default
            // handler.
            System.Diagnostics.Process.Start( ConfigurationManager.AppSettings.Get( "URL_LogOn" ) );
        }

        /// <summary>
        /// Event handler for closing the Window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void w_button_close_Click( object sender, RoutedEventArgs e )
        {
            this.DialogResult = false;

            this.Close();
            
            // Exiting with code 0 ends the whole process, not just this dialog.
            Environment.Exit( 0 );
        }

        #endregion

        #region Background Worker Processes

        /// <summary>
        /// Process for retrieving the login response; executed on our login background worker ; execution process after the BackgroundWorker.RunWorkerAsync() is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loginWorker_DoWork( object sender, DoWorkEventArgs e )
        {
            try
            {
                // Result protocol for the login completion handler: an empty string means success,
                // any other string is the exception message, and null means Account was null.
                BackgroundWorker bw = sender as BackgroundWorker;

                if( bw.CancellationPending == true )
                {
                    e.Cancel = true;
                }
                else
                {
                    if( Account != null )
                    {
                        try
                        {
                            // A login failure is reported as an exception, not a return value; its
                            // message becomes the result.
                            Dashboard.Helpers.Account.Login( Account.Email, Account.Password );
                            e.Result = string.Empty;
                        }
                        catch ( Exception exc )
                        {
                            e.Result = exc.Message;
                            log.Debug(exc.StackTrace);
                        }
                    }
                }
            }
            catch( Exception exc )
            {
                // Anything thrown outside the inner try is logged, and e.Result is left unset.
                log.Error( "LoginWindow Error occurred - " + exc.ToString() );
            }
        }

        /// <summary>
        /// Completed process for retrieve the login response; executed on our login background worker ; execution process after the 
        /// ProcessWindow.RunWorkerAsync() is called handling thread clean up operations and BackgroundWorker DoWork result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loginWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            try
            {
                // The spinner is hidden and the result handled only when DoWork set e.Cancel.
                if( e.Cancelled == false )
                {
                    w_grid_spinner.Visibility = Visibility.Hidden;

                    if( e.Result != null )
                    {
                        string message = (string)e.Result;

                        if( string.IsNullOrEmpty(message) )
                        {
                            // An empty result means Login returned without throwing, so the dialog
                            // closes.
                            Close();
                        }
                        else if (e.Result.ToString().ToLower().Contains( "user" ) || e.Result.ToString().ToLower().Contains( "password" ))
                        {
                            MessageBox.Show( e.Result.ToString(), "Login Error", MessageBoxButton.OK, MessageBoxImage.Hand );
                        }
                        else
                        {
                            MessageBox.Show( "To enable successful login, please verify that your Internet\nsecurity is enabled to allow Fabrikam Dashboard connections.", "Login Error", MessageBoxButton.OK, MessageBoxImage.Hand );
                        }
                    }
                    else
                    {
                        MessageBox.Show( string.Format( "Login Window Error occurred - {0}", e.Result.ToString() ) );
                    }
                }
            }
            catch( Exception exc )
            {
                // Errors raised while handling the result are logged instead of propagating out of
                // the event handler.
                log.Error( string.Format( "Login Window Error occurred - {0}", exc.ToString() ) );
            }
        }

        /// <summary>
        /// Process for retrieving the account creation response; executed on our login background worker ; execution process after the BackgroundWorker.RunWorkerAsync() is called
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void createAccountWorker_DoWork( object sender, DoWorkEventArgs e )
        {
            try
            {
                // -2 is the starting value; the completion handler shows no message for it, so the
                // window just stays open.
                int result = -2;

                BackgroundWorker bw = sender as BackgroundWorker;

                if( bw.CancellationPending == true )
                {
                    e.Cancel = true;
                }
                else
                {
                    try
                    {
                        // Return codes used by the completion handler: 1 means created, 0 means
                        // the passwords do not match, and -1 means registration failed.
                        result = Dashboard.Helpers.Account.CreateAccount( Account.Email, Account.Password, Account.ConfirmPassword, Account.FirstName, Account.LastName, false );
                    }
                    catch( Exception exc )
                    {
                        MessageBox.Show( exc.Message, "Error creating account", MessageBoxButton.OK, MessageBoxImage.Hand );
                        // Returning here leaves e.Result unset.
                        return;
                    }

                    e.Result = result;

                    // After a successful registration the new account is logged in straight away;
                    // if that login throws, the result becomes -1 and the registration-failed
                    // message is shown.
                    if( result == 1 )
                    {
                        try
                        {
                            Dashboard.Helpers.Account.Login( Account.Email, Account.Password );
                        }
                        catch( Exception )
                        {
                            e.Result = -1;
                        }
                    }
                }
            }
            catch( Exception exc )
            {
                log.Error( string.Format( "LoginWindow Error occurred - {0}", exc.ToString() ) );
            }
        }

        /// <summary>
        /// Completed process for retrieve the account creation response; executed on our login background worker ; execution process after 
        /// the ProcessWindow.RunWorkerAsync() is called handling thread clean up operations and BackgroundWorker DoWork result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void createAccountWorker_RunWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            try
            {
                if( e.Cancelled == false )
                {
                    w_grid_spinner.Visibility = Visibility.Hidden;

                    if( e.Result != null )
                    {
                        // DoWork only ever stores int codes, so this cast matches what the worker
                        // produces.
                        int message = (int)e.Result;

                        if( message == 1 )
                        {
                            // Code 1 means the account was created and logged in, so the dialog
                            // closes; any code other than 1, 0 or -1 shows nothing.
                            Close();
                        }
                        else if( message == 0 )
                        {
                            MessageBox.Show( "Password fields do not match", "Account Creation Error", MessageBoxButton.OK, MessageBoxImage.Hand );
                        }
                        else if( message == -1 )
                        {
                            MessageBox.Show( "Could not successfully register the account", "Account Creation Error", MessageBoxButton.OK, MessageBoxImage.Hand );
                        }
                    }
                    else
                    {
                        MessageBox.Show( string.Format( "Login Window Error occurred - {0}", e.Result.ToString() ) );
                    }
                }
            }
            catch( Exception exc )
            {
                log.Error( string.Format( "Login Window Error occurred - {0}", exc.ToString() ) );
            }
        }

        /// <summary>
        /// Window Closing event canceling the background worker request 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginWindow_Closing( object sender, CancelEventArgs e )
        {
            // Closing is not blocked: cancellation is only requested, and a call already running
            // continues in the background.
            if( backgroundWorker != null && backgroundWorker.IsBusy == true )
            {
                backgroundWorker.CancelAsync();
            }
        }

        #endregion

        #region Interop > Fix Focus

        /// <summary>
        /// Win32 GetForegroundWindow returns the handle of the window that currently has the user's
        /// input.
        /// </summary>
        [DllImport( "user32.dll" )]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Compares the foreground handle with the native handle behind the given WPF window; a
        /// null window counts as inactive.
        /// </summary>
        private static bool IsActiveWin( Window wnd )
        {
            if( wnd != null )
            {
                IntPtr hWnd = GetForegroundWindow();
                return hWnd == new WindowInteropHelper( wnd ).Handle;
            }

            return false;
        }

        /// <summary>
        /// Returns true if any window of the current application is the foreground window, and
        /// false when none is or the window list is empty.
        /// </summary>
        public static bool IsApplicationActive()
        {
            foreach( Window wnd in Application.Current.Windows.OfType<Window>() )
            {
                if( IsActiveWin( wnd ) )
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Terms of User Event Handlers

        private void Run_MouseEnter( object sender, MouseEventArgs e )
        {
            // A hand cursor over the terms-of-use text signals that it can be clicked.
            this.Cursor = Cursors.Hand;
        }

        private void Run_MouseLeave( object sender, MouseEventArgs e )
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Opens the EULA as a modal child 40 pixels smaller than this window in each direction, so
        /// a 500 by 400 dialog gives a 460 by 360 EULA, centred on the owner. It does not set
        /// TermsOfUseAccepted.
        /// </summary>
        private void Run_MouseDown( object sender, MouseButtonEventArgs e )
        {
            EULADialog eulaWindow = new EULADialog();

            eulaWindow.Owner = this;
            eulaWindow.Height = this.ActualHeight - 40;
            eulaWindow.Width = this.ActualWidth - 40;
            eulaWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            eulaWindow.ShowInTaskbar = false;

            // ShowDialog blocks here until the EULA window is closed.
            eulaWindow.ShowDialog();
        }

        #endregion
    }
}
