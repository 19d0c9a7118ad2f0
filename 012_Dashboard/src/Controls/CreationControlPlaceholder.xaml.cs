using System.Windows;
using Common.Logging;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for CreationControlPlaceholder.xaml
    /// </summary>
    public partial class CreationControlPlaceholder : BasePlaceholder
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CreationControlPlaceholder));

        private CreationControl m_creationControl;

        public CreationControlPlaceholder()
        {
            InitializeComponent();
            Loaded += UserControl_Loaded;
        }

        /// <summary>
        /// Builds the creation control on the first load and keeps it.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            log.Info("CREATION CONTROL LOADED EVENT HIT");
            if (m_creationControl == null)
            {
                m_creationControl = new CreationControl();
                Content = m_creationControl;
            }
            IsSelected = false;
        }
    }
}
