/*
 * A list control that binds CreationModel items to its list view and lets the user close single
 * items. Closing an item marks it not alive, drops it from this list and from the main window
 * loader's conversion list.
 */
using Common.Logging;
using Dashboard.Models;
using Dashboard.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for ListView.xaml
    /// </summary>
    public partial class CreationListView : UserControl
    {
        #region Const
        public const int ICON_VIEW_HEIGHT = 170;
        public const int ICON_VIEW_WIDTH = 135;
        public const int LIST_VIEW_HEIGHT = 72;
        #endregion

        #region Member
        private static readonly ILog log = LogManager.GetLogger(typeof(CreationListView));
        #endregion
      
        #region Construction
        public CreationListView()
        {
            InitializeComponent();

            // Contents is created before it becomes ItemsSource, so later Add and Remove calls on
            // it update the visible list directly.
            Contents = new ObservableCollection<CreationModel>();
            w_listView_contents.ItemsSource = Contents;
        }
        #endregion

        #region Public Property
        public int CurrentPage { get; set; }
        public string Id { get; set; }
        public ObservableCollection<CreationModel> Contents { get; private set; }
        #endregion

        #region Events
        private void w_listView_contents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed event handled stops the selection change from bubbling up to
            // ancestor controls.
            e.Handled = true;
        }

        private void w_button_close_Click(object sender, RoutedEventArgs e)
        {
            Button closeButton = sender as Button;
            // The button sits inside the item template, so its DataContext is the CreationModel of
            // the clicked row.
            var selectedItem = closeButton.DataContext as CreationModel;
            selectedItem.IsAlive = false;
            Contents.Remove(selectedItem);
            MainWindow parentWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            if (parentWindow.loaderControl != null)
            {
                // Only the first conversion entry whose Filename equals the item's ImageFileName
                // is removed; with no match the loader list is left as it is.
                var item = parentWindow.loaderControl.ConversionList.FirstOrDefault(x => x.Filename == selectedItem.ImageFileName);
                if (item != null)
                {
                    Dispatcher.Invoke(() => { parentWindow.loaderControl.ConversionList.Remove(item); });
                }
            }
        }
        #endregion
    }
}
