using Common.Logging;
using Dashboard.Components;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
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
    /// Interaction logic for StoreControl.xaml
    /// </summary>
    public partial class StoreControl : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(StoreControl));

        public StoreControl()  
        {         
            try
            {
                InitializeComponent();

                // Subscribed before LoadFrameSource so that a failure of the first navigation is
                // also handled.
                w_frame_page.NavigationFailed += new NavigationFailedEventHandler(w_frame_page_NavigationFailed);

                LoadFrameSource();
                
                MainWindow.StoreTabClicked += new MainWindow.TabClicked_Store_Handler(MainWindow_StoreTabClicked);
            }
            catch (Exception ex) 
            { 
                // Failures are logged and swallowed, so the control may exist without a loaded
                // page or a tab-click handler.
                log.Error(ex.ToString());
            }
        }     

        protected Uri StoreUri()
        {         
            string uri_address = string.Empty;

            try
            {   
                string url_base = Context.Url_store;

                if(url_base.StartsWith("file:///"))
                {
                    // A local file address is loaded exactly as configured, with no user
                    // parameters.
                    uri_address = url_base;
                }
                else
                {
                    uri_address = url_base
                                    + "?utm_campaign=Dashboard&email="
                                    + Uri.EscapeDataString(Context.Current.CurrentUser.Email ?? string.Empty)
                                    + "&token="
                                    + Uri.EscapeDataString(Context.Current.CurrentUser.Token ?? string.Empty)
                                    + "&amcid=16-0000-0000-0000-0000-0000-0000-00";
                }            
            }
            catch (Exception ex) 
            { 
                log.Error(ex.ToString());
            }

            // If building the address failed, uri_address is empty and new Uri throws
            // UriFormatException, which LoadFrameSource catches and records as the error flag.
            return new Uri(uri_address);
        }

        public void LoadFrameSource()
        {
            try
            {
                Uri storeUri = StoreUri();

                log.Debug("Loading Frame Source for Store - " + storeUri.GetLeftPart(UriPartial.Path));

                w_frame_page.Source = storeUri;

                // Cleared only once the Source assignment succeeds; a later navigation failure
                // sets it again.
                Context.ERRORCODE_IFRAME_NOT_LOADED__STORE = false;
            }
            catch (Exception ex)
            { 
                Context.ERRORCODE_IFRAME_NOT_LOADED__STORE = true;

                log.Error(ex.ToString());
            }
        }

        private void MainWindow_StoreTabClicked()
        {
            if (Context.ERRORCODE_IFRAME_NOT_LOADED__STORE)
            {
                LoadFrameSource();
            }
            else
            {
                //This is just a safety check after an hour sitting at the store with no results
                //needs to be called because having the source set does not trigger browser navigation
                //REFRESH is the method that actually sends an HTTP GET
                w_frame_page.Refresh();
            }
        }

        void w_frame_page_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Marking the event handled keeps the frame from raising the navigation exception.
            e.Handled = true;
            log.Debug("Error connecting to store page");
            //Load the bad connection web page

            Uri uri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Resources\\web\\zalvira_connection_error.html");

            // The local error page is loaded from the Resources\web folder under the application's
            // base directory.
            w_frame_page.Source = uri;

            // With the flag set, the next store tab click reloads the real address instead of
            // refreshing the error page.
            Context.ERRORCODE_IFRAME_NOT_LOADED__STORE = true;
        }
    }
}
