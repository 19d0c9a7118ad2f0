using System.Windows.Controls;

namespace Dashboard.Controls
{
    /// <summary>
    /// Header of an ExpandableTab: the tab's name followed by the button that opens its flyout.
    /// </summary>
    public class ExpandableHeader : StackPanel
    {
        public TextBlock w_label_name;
        public ButtonExpanding w_button_expander;

        public ExpandableHeader()
        {
            Orientation = Orientation.Horizontal;
            w_label_name = new TextBlock();
            w_button_expander = new ButtonExpanding();
            Children.Add(w_label_name);
            Children.Add(w_button_expander);
        }
    }
}
