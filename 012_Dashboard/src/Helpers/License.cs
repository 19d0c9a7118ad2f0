using System.Windows;
using System.Windows.Media;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Licence helpers of the dashboard windows.
    /// </summary>
    public static class License
    {
        /// <summary>
        /// The first element below parent, depth first, of type T with the given name; null if none.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : FrameworkElement
        {
            if (parent == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T;
                if (found != null && found.Name == childName)
                    return found;
                found = FindChild<T>(child, childName);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
