using System.Windows.Controls;
using System.Windows;
using Dashboard.Helpers;

namespace Dashboard.Controls
{
    /// <summary>
    /// The purpose of the BasePlaceholder class is to be inherited by other classes
    /// and to have default event handlers for all three placeholder categories.
    /// </summary>
    public partial class BasePlaceholder : UserControl
    {
        /// <summary>
        /// The word "Base" is not a keyword. Its used to identify the
        /// singleton base Placeholder for each placeholder category.
        /// </summary>
        public static TreeModel BaseTreeModel = null;   
        /// <summary>
        /// Static, so every placeholder subclass and instance shares one pane and one button; each
        /// starts null.
        /// </summary>
        public static PlaceholderPane BasePane = null;
        public static ButtonExpanding BaseButton = null;
    }
}
