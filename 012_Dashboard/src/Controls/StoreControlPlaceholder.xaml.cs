/*
 * Builds its StoreControl lazily on the first Loaded event and shows it as content, reusing it on
 * later loads.
 */
using Common.Logging;

namespace Dashboard.Controls
{
	/// <summary>
	/// Interaction logic for StoreControlPlaceholder.xaml
	/// </summary>
	public partial class StoreControlPlaceholder : BasePlaceholder
	{
        private static readonly ILog log = LogManager.GetLogger(typeof(AccountControlPlaceholder));

        /// <summary>
        /// Null until the first Loaded event, then held so later loads keep the same StoreControl.
        /// </summary>
        private StoreControl m_storeControlReference;

		public StoreControlPlaceholder()
		{
			InitializeComponent();
	        Loaded += UserControl_Loaded;
		}

		private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
            log.Info("STORE CONTROL LOADED EVENT HIT");
            // Loaded can fire more than once, so this guard keeps a single instance.
            if (m_storeControlReference == null)
            {
                m_storeControlReference = new StoreControl();
                Content = m_storeControlReference;
            }

            // Runs on every Loaded event, including those that reuse the existing control.
            IsSelected = false;
		}
	}
}
