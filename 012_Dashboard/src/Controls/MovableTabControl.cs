using System.Windows.Controls;

namespace Dashboard.Controls
{
    /// <summary>
    /// The tab control holding one tab per browsed channel; the channel order is kept in the
    /// session's TabOrderList.
    /// </summary>
    public class MovableTabControl : TabControl
    {
    }

    /// <summary>
    /// A channel's tab: the Channel is its Header, its BrowseListView its Content.
    /// </summary>
    public class MovableTabItem : TabItem
    {
    }
}
