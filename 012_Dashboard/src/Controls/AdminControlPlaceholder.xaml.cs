using System.Windows;
using Common.Logging;
using Dashboard.ViewModels;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for AdminControlPlaceholder.xaml: licence seat administration.
    /// </summary>
    public partial class AdminControlPlaceholder : BasePlaceholder
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(AdminControlPlaceholder));
        private LicenseViewModel m_licenseViewModel;

        public AdminControlPlaceholder()
        {
            InitializeComponent();
            Loaded += UserControl_Loaded;
            Unloaded += UserControl_Unloaded;
        }

        /// <summary>
        /// The view model, which loads the licences, is built on the first load; the activity
        /// checks run while the panel is shown.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            log.Info("ADMIN CONTROL LOADED EVENT HIT");
            if (m_licenseViewModel == null)
            {
                m_licenseViewModel = new LicenseViewModel();
                DataContext = m_licenseViewModel;
            }
            m_licenseViewModel.InitializeTimer();
            IsSelected = false;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            m_licenseViewModel.DisposeTimer();
        }
    }
}
