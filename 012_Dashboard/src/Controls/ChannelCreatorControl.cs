using System.Windows.Controls;

namespace Dashboard.Controls
{
    /// <summary>
    /// The channel creator ChannelCreatorPlaceholder shows; no channel creation is held, so it is
    /// blank.
    /// </summary>
    public class ChannelCreatorControl : UserControl
    {
    }
}
