/*
 * Shows a dashboard update notice: closing it removes the control from the main window's grid, and
 * its hyperlink starts the update through PluginDownloaderAndInstaller.
 */
using System.Windows;
using System.Windows.Controls;
using Dashboard.Helpers;
using Dashboard.Models;
using ZalviRa.Dashboard.Utility;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for DashboardUpdateControl.xaml
    /// </summary>
    public partial class DashboardUpdateControl : UserControl
    {
        public DashboardUpdateControl()
        {
            InitializeComponent();
        }

        private void w_button_close_Click(object sender, RoutedEventArgs e)
        {
            var main = Application.Current.MainWindow as MainWindow;
            // Removal only has an effect when this control was added directly to the main grid's
            // children.
            main.w_grid_main.Children.Remove(this);
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            PluginDownloaderAndInstaller.InstallDashboardUpdate();
        }

        
    }
}
