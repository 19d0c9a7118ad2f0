using Common.Logging;
using Dashboard.Helpers;
using System.Windows;

namespace Dashboard.Controls
{
    /// <summary>
    /// The "Tag Editor" tab: shows the main window's browse control and slides in the tag editor
    /// for the content selected there.
    /// </summary>
    public class ModifyTagPlaceholder : BasePlaceholder
    {
        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ModifyTagPlaceholder));

        public ModifyTagPlaceholder()
        {
            this.Loaded += new RoutedEventHandler(UserControl_Loaded);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            log.Info("MODIFY TAG CONTROL LOADED EVENT HIT");
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            UIHelper.MoveControl(mainWindow.mainBrowseControl, this);
            mainWindow.LoadTagEditor();

            IsSelected = false;
        }
    }
}
