using System.Windows.Controls;

namespace Dashboard.Controls
{
    /// <summary>
    /// Basic Placeholder custom user control
    /// </summary>
    public abstract partial class BasePlaceholder : UserControl
    {
        /// <summary>
        /// Flag marking this placeholder as the active one when it is loaded
        /// </summary>
        bool m_isSelected = false;
        /// <summary>
        /// Plain flag without change notification; the browse placeholder sets it when constructed
        /// and clears it on its first Loaded.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                if (m_isSelected != value)
                {
                    m_isSelected = value;
                }
            }
        }
    }
}
