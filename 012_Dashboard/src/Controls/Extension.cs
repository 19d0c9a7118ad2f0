/*
 * Finds the selected list view row under a point by hit testing and walking up the visual tree,
 * and defines routed event arguments that carry a content item, the selected contents, a
 * double-click flag and a string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dashboard.Controls
{
    static class Extensions
    {
        public static ListViewItem GetItemAt(this ListView listView, Point clientRelativePosition)
        {
            HitTestResult htr = VisualTreeHelper.HitTest(listView, clientRelativePosition);
            if (htr == null)
            {
                return null;
            }

            DependencyObject element = htr.VisualHit;
            while (element != null)
            {
                // An item under the point that is not selected is passed over, so the walk goes on
                // through its ancestors and may end with null.
                if (element is ListViewItem && (element as ListViewItem).IsSelected)
                {
                    break;
                }

                element = VisualTreeHelper.GetParent(element);
            }

            if (element == null)
            {
                return null;
            }

            return (ListViewItem)element;
        }
    }

    public class ListViewItemEventArgs : RoutedEventArgs
    {
        public ZalviRa.Dashboard.Utility.Models.Content Content { get; set; }
        public System.Collections.Generic.IList<ZalviRa.Elements.Hydrogen.Domain.Contents> SelectedContents { get; set; }

        public bool DoubledClicked { get; set; }

        public string Data { get; set; }
    }
}
