/*
 * Drives a license dialog whose constructor reads the license state from Context. It either hides
 * the activation controls and shows the license message, or shows the status message and leaves
 * activation open. An entered activation code goes to License.Activation on a BackgroundWorker.
 * The completion handler, marshalled through the Dispatcher, updates the main window's license
 * flag and locks the inputs on success. Status text from the static License.UpdateLicenseText
 * event lands in the same status block, and mouse capture lets a click outside the window close
 * it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Hydrogen.Utility;
using Common.Logging;
using Dashboard.Components;
using Dashboard.Helpers;

namespace Dashboard.Controls
{
	public partial class LicenseWindow
	{
		static readonly ILog log = LogManager.GetLogger(typeof(LicenseWindow)); 
		/// <summary>
		/// Replaced by a new worker on each activation; the one built in the constructor is never
		/// started, so IsBusy checks before the first activation see false.
		/// </summary>
		private BackgroundWorker backgroundWorker;
		/// <summary>
		/// Last pointer position relative to this window, written by MouseMove and read by
		/// MouseDown to tell whether a click fell outside.
		/// </summary>
		private double mousePosition_X;
		private double mousePosition_Y;
		
		public LicenseWindow()
		{
			InitializeComponent();
			Activated += new EventHandler(LicenseWindow_Activated);
			Deactivated += new EventHandler(LicenseWindow_Deactivated);
			this.MouseDown += new MouseButtonEventHandler(LicenseWindow_MouseDown);
			this.MouseMove += new MouseEventHandler(LicenseWindow_MouseMove);

			// This attaches to a static event, so messages raised anywhere by License reach this
			// window; the handler marshals to the UI thread itself.
			Dashboard.Helpers.License.UpdateLicenseText+=new Dashboard.Helpers.License.UpdateLicenseTextHandler(LoginHelper_UpdateLicenseText);

			if (Context.Current.IsLicense())
			{
				w_button_buy.Visibility = Visibility.Hidden;
				w_button_activate.Visibility = Visibility.Hidden;
				w_textbox_activationCode.Visibility = Visibility.Hidden;
				w_grid_spinner.Visibility = Visibility.Hidden;
				w_grid_0.Visibility= Visibility.Hidden;
				w_label_activationCode.Visibility = Visibility.Hidden;

				if (Context.Current.CurrentLicense != null)
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.AppendLine(Context.Current.CurrentLicense.Message);

					w_license_description.Width = 335;
					w_license_description.Text = sb.ToString();
					w_border_outer.Width = 350;
					w_license_description.Visibility = Visibility.Visible;

					// Time-trial licenses raise OpenStoreTab as the unlicensed branch does; the
					// null check skips it when nothing has subscribed.
					if (Context.Current.CurrentLicense.Type == LicenseType.TimeTrial)
					{
						if (OpenStoreTab != null)
						{
							OpenStoreTab();
						}
					}
				}
				else
				{
					w_license_description.Text = "You are currently a Licensed User.";
					w_border_outer.Width = 350;
					w_license_description.Visibility = Visibility.Visible;
				}
			}
			else
			{
				w_license_description.Visibility = Visibility.Hidden;
                w_textblock_status.Text = Context.Current.LicenseStatusMessage;

				if (OpenStoreTab != null)
				{
					OpenStoreTab();
				}
			}

			backgroundWorker = new BackgroundWorker();
		}

		void LicenseWindow_Deactivated(object sender, EventArgs e)
		{
		}

		void LicenseWindow_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Outside means beyond the window's own size: a last position of (-5, 20) fails X < 0,
			// so the click closes the window.
			if (mousePosition_X < 0 || mousePosition_X > this.Width || mousePosition_Y < 0 || mousePosition_Y > this.Height)
			{
				this.Close();
			}
		}

		void LicenseWindow_MouseMove(object sender, MouseEventArgs e)
		{
			Point position = e.GetPosition(this);
			mousePosition_X = position.X;
			mousePosition_Y = position.Y;
		}

		void LicenseWindow_Activated(object sender, EventArgs e)
		{
			// SubTree capture keeps mouse events coming while the pointer is outside the window,
			// which lets MouseMove record outside positions for the close check.
			Mouse.Capture(this, CaptureMode.SubTree);
		}

		private void w_button_activate_Click(object sender, RoutedEventArgs e)
		{
			// A click while activation is running requests cancellation instead of starting a
			// second attempt.
			if (!backgroundWorker.IsBusy)
			{
				// An empty code does nothing: no spinner, no worker.
				if (!string.IsNullOrEmpty(w_textbox_activationCode.Text))
				{
					this.Dispatcher.BeginInvoke(
						new Action(delegate()
						{
							w_grid_spinner.Visibility = Visibility.Visible;

							w_textblock_status.Text = string.Empty;
						})
					);

					//Initialize the BackgroundWorker, and setup the event handlers.
                    backgroundWorker = new BackgroundWorker();
					// Handlers attach to a worker that has never run, so each fires once per
					// attempt.
					backgroundWorker.WorkerSupportsCancellation = true;
					backgroundWorker.DoWork += new DoWorkEventHandler(activateWorker_DoWork);
					backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(activateWorker_RunWorkerCompleted);

					//Start the operation..
					backgroundWorker.RunWorkerAsync(w_textbox_activationCode.Text);
				}
			}
			else
			{
				backgroundWorker.CancelAsync();
			}
		}

		private void activateWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				BackgroundWorker worker = sender as BackgroundWorker;

				// Cancellation is checked only before the call; once Activation starts it runs to
				// completion.
				if (worker.CancellationPending)
				{
					e.Cancel = true;
				}
				else
				{
					string activationCode = e.Argument as string;

					e.Result = Dashboard.Helpers.License.Activation(Context.Current.CurrentUser.MothershipId, activationCode);
				}
			}
			catch (Exception ex)
			{
				// An exception leaves e.Result null, which the completion handler treats as no
				// success, leaving the inputs enabled.
				log.Error(string.Format("LicenseWindow Error occurred - {0}", ex.ToString()));							
			}
		}

		void LoginHelper_UpdateLicenseText(string message)
		{
		    this.Dispatcher.BeginInvoke(new Action(() =>
		        {
                    // Commas are stripped from both ends first, then whitespace: ", expired ,"
                    // becomes " expired " and then "expired".
                    w_textblock_status.Text = message.Trim(new char[] { ',' }).Trim();
		        }), null);
		}

		private void activateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				{
					if (!e.Cancelled)
					{
						w_grid_spinner.Visibility = Visibility.Collapsed;
						if (e.Result != null)
						{
							// A non-null result is expected to be the bool returned by Activation.
							bool isSuccess = (bool)e.Result;
							if (isSuccess)
							{
								MainWindow main = Application.Current.MainWindow as MainWindow;
								// The flag is taken from Context.Current.IsLicense(), read after
								// Activation has returned.
								main.LicenseStatus.IsLicensed = Context.Current.IsLicense();
								
								w_textbox_activationCode.IsEnabled = false;
								w_button_activate.IsEnabled = false;
							}
						}
					}
				}), null);
			}
			catch (Exception ex)
			{
				log.Error(string.Format("LicenseWindow Error occurred - {0}", ex.ToString()));				
			}
		}

		private void w_button_close_click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void w_button_buy_Click(object sender, RoutedEventArgs e)
		{
			MainWindow main = Application.Current.MainWindow as MainWindow;			

			// If no outer tab holds the store placeholder, the first tab is selected.
			int storeIndex = 0;
			for (int i = 0; i < main.w_tabcontrol_dashboard.Items.Count; i++)
			{
				TabItem tabitem = main.w_tabcontrol_dashboard.Items[i] as TabItem;

				if (tabitem != null)
				{
					// The store sits in a placeholder on an inner tab of the outer tab's TabControl.
					TabControl innerTabControl = tabitem.Content as TabControl;
					// Only the first matching outer tab counts, because the loop breaks on it.
					if (innerTabControl != null && innerTabControl.Items.OfType<TabItem>().Any(inner => inner.Content is StoreControlPlaceholder))
					{
						// get the store tab index so that we can select it in the tab control later
						storeIndex = i;
						break;
					}
				}
			}

			main.w_tabcontrol_dashboard.SelectedIndex = storeIndex;

			if (backgroundWorker != null && backgroundWorker.IsBusy)
			{
				backgroundWorker.CancelAsync();
			}

			this.Close();
		}

		public delegate void OpenStoreTabHandler();
		public static event OpenStoreTabHandler OpenStoreTab;

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Cancelling here only sets the request flag; an Activation call already in progress
			// still finishes.
			if (backgroundWorker != null && backgroundWorker.IsBusy)
			{
				backgroundWorker.CancelAsync();
			}
		}
	}
}
