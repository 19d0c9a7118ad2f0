/*
 * Shows the account web page inside a WPF frame, using a configured base address with the current
 * user's escaped email and token added as query parameters. The constructor wires frame navigation
 * failures and the main window's static account tab-click event, then loads the page. A shared
 * Context flag records whether the real page failed to load. When it is set, the next tab click
 * rebuilds the address and navigates again; otherwise the click just refreshes the frame.
 */
using Common.Logging;
using Dashboard.Components;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;
using System.Windows.Media.Animation;
using Dashboard.Helpers;
using Dashboard.Models;
using System.Diagnostics;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for AccountWebControl.xaml
    /// </summary>
    public partial class AccountWebControl : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AccountWebControl));

        public AccountWebControl()  
        {         
            try
            {
                InitializeComponent();

                // Subscribed before LoadFrameSource so that a failure of the very first navigation
                // is handled too.
                w_frame_page.NavigationFailed += new NavigationFailedEventHandler(w_frame_page_NavigationFailed);
                LoadFrameSource();

                MainWindow.AccountTabClicked += new MainWindow.TabClicked_Account_Handler(MainWindow_AccountTabClicked);
            }
            catch (Exception ex) 
            { 
                // Any failure here is logged and swallowed, so the control can exist without a
                // loaded page or a tab-click handler.
                log.Error(ex.ToString());
            }
        }

        protected Uri AccountUri()
        {         
            string uri_address = string.Empty;

            try
            {   
                string url_base = Context.Url_account;

                uri_address = url_base
                                + "?utm_campaign=Dashboard&email="
                                + Uri.EscapeDataString(Context.Current.CurrentUser.Email ?? string.Empty)
                                + "&token="
                                + Uri.EscapeDataString(Context.Current.CurrentUser.Token ?? string.Empty)
                                + "&amcid=16-0000-0000-0000-0000-0000-0000-00";
            }
            catch (Exception ex) 
            { 
                log.Error(ex.ToString());
            }

            // If building the address failed, uri_address is still empty and new Uri throws
            // UriFormatException, which LoadFrameSource catches and turns into the error flag.
            return new Uri(uri_address);
        }

        public void LoadFrameSource()
        {
            try
            {
                Uri accountUri = AccountUri();

                w_frame_page.Source = accountUri;

                // Cleared only after the Source assignment succeeds; a later navigation failure
                // sets it again in w_frame_page_NavigationFailed.
                Context.ERRORCODE_IFRAME_NOT_LOADED__ACCOUNT = false;
            }
            catch (Exception ex)
            { 
                Context.ERRORCODE_IFRAME_NOT_LOADED__ACCOUNT = true;

                log.Error(ex.ToString());
            }
        }

        private void MainWindow_AccountTabClicked()
        {
            if (Context.ERRORCODE_IFRAME_NOT_LOADED__ACCOUNT)
            {
                LoadFrameSource();
            }
            else
            {
                //This is just a safety check after an hour sitting at the account with no results
                //needs to be called because having the source set does not trigger browser navigation
                //REFRESH is the method that actually sends an HTTP GET
                w_frame_page.Refresh();
            }
        }

        void w_frame_page_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Marking the event handled keeps the frame from raising the navigation exception.
            e.Handled = true;
            log.Debug("Error connecting to account page");
            //Load the bad connection web page

            Uri uri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Resources\\web\\zalvira_connection_error.html");

            w_frame_page.Source = uri;

            // Setting the flag makes the next account tab click reload the real address instead of
            // refreshing the local error page.
            Context.ERRORCODE_IFRAME_NOT_LOADED__ACCOUNT = true;
        }
    }
}
