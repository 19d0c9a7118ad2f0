using Common.Logging;
using Dashboard.Helpers;
using System.Windows;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for BrowseControlPlaceholder.xaml
    /// </summary>
    public partial class BrowseControlPlaceholder : BasePlaceholder
    {
        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(BrowseControlPlaceholder));

        public BrowseControlPlaceholder()
        {
            InitializeComponent();

            // Hook up the UserControl Loaded event
            this.Loaded += new RoutedEventHandler(UserControl_Loaded);

            // The main window must be a MainWindow; any other window makes this cast null and the
            // next line throw.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            // Only the first placeholder constructed creates the shared control; later ones reuse
            // it.
            if (mainWindow.mainBrowseControl == null)
            {
                var brCtrl = System.Activator.CreateInstance(typeof(BrowseControl));
                mainWindow.mainBrowseControl = brCtrl as BrowseControl;
            }

            //Mark this Browse Control Placeholder's instance as the active one
            IsSelected = true;
        }

        /// <summary>
        /// Event handler for the placeholder UserControl being loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            log.Info("BROWSE CONTROL LOADED EVENT HIT");
            //If this Placeholder's UserControl is the active one, then
            if (IsSelected)
            {
                //Move the main window's Browse Control into this placeholder
                MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                UIHelper.MoveControl(mainWindow.mainBrowseControl, this);
            }

            // Loaded can fire again on re-entering the tree; clearing the flag stops later loads
            // from pulling the shared control back here.
            IsSelected = false;
        }
    }
}
