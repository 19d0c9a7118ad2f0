/*
 * On its first load, this placeholder creates a channel creator control and makes it its content,
 * and it clears its selected flag on every load.
 */
using System.Windows;
using System.Windows.Controls;
using Dashboard.Components;
using Dashboard.Helpers;
using Common.Logging;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for ChannelCreatorPlaceholder.xaml
    /// </summary>
    public partial class ChannelCreatorPlaceholder : BasePlaceholder
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ChannelCreatorPlaceholder));

        private ChannelCreatorControl m_channelCreatorControl;

        public ChannelCreatorPlaceholder()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(UserControl_Loaded);
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            log.Info("CHANNEL CREATION LOADED EVENT HIT");
            // Loaded can fire again when the control re-enters the visual tree, and the null check
            // keeps the first instance instead of building a new one.
            if (m_channelCreatorControl == null)
            {
                m_channelCreatorControl = new ChannelCreatorControl();
                this.Content = m_channelCreatorControl;
            }

            IsSelected = false;
        }
    }
}
