/*
 * Fills this placeholder with an account web control when it first loads, reuses that same
 * instance on later loads, and clears its selected state every time it loads.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Logging;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for AccountControlPlaceholder.xaml
    /// </summary>
    public partial class AccountControlPlaceholder : BasePlaceholder
    {
        #region Variables

        private static readonly ILog log = LogManager.GetLogger(typeof(AccountControlPlaceholder));
        private AccountWebControl m_accountControlReference;
        #endregion

        #region Constructors
        public AccountControlPlaceholder()
        {
            InitializeComponent();
            Loaded +=UserControl_Loaded;
        }

        #endregion

        #region Event Overrides

        /// <summary>
        /// Setup once the control is loaded
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            log.Info("ACCOUNT CONTROL LOADED EVENT HIT");
            // WPF can raise Loaded more than once, for example when the control re-enters the
            // visual tree, so the null check keeps one AccountWebControl instead of building a new
            // one each time.
            if (m_accountControlReference == null)
            {
                m_accountControlReference = new AccountWebControl();
                Content = m_accountControlReference;
            }
            IsSelected = false;
        }
        #endregion
    }
}
