/*
 * Shows an open or closed state by rotating the control 180 degrees, and restores the layout
 * transform captured at construction when closed. ToggleState switches between Open and Close
 * under a reentry counter. Mouse-leave handlers close the linked expandable window once the
 * pointer has left both the window and its enclosing tab, and the window's Closed event toggles
 * the button back.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using Dashboard.Components;
using Dashboard.Helpers;
using System.Windows.Input;

namespace Dashboard.Controls
{
    /// <summary>
    /// Interaction logic for ButtonExpanding.xaml
    /// </summary>
    public partial class ButtonExpanding : UserControl
    {
        public enum enumState { kOpen, kClosed }
        public enumState m_enumState;

        private Transform m_origLayout;
        private ExpandableWindow m_expandableWindow;

        private Type m_type;

        /// <summary>
        /// Nonzero while ToggleState or Close runs. ToggleState acts only when it is zero, so a
        /// toggle reached from inside one of those calls is ignored instead of flipping the state
        /// back.
        /// </summary>
        private int m_sentinel;

        public ButtonExpanding()
        {
            InitializeComponent();
            m_enumState = enumState.kClosed;
            m_origLayout = this.LayoutTransform;
            m_sentinel = 0;
        }

        public void ToggleState()
        {
            if (m_sentinel == 0)
            {
                m_sentinel++;
                if (m_enumState == enumState.kClosed)
                    Open();
                else
                    Close();
                m_sentinel--;
            }
        }

        public void Close()
        {
            m_sentinel++;
            this.LayoutTransform = m_origLayout;
            m_enumState = enumState.kClosed;
            m_sentinel--;
        }

        public void Open()
        {
            this.LayoutTransform = new RotateTransform(180);
            m_enumState = enumState.kOpen;
        }

        private void m_expandableWindow_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_expandableWindow != null)
            {
                ExpandableTab et = UIHelper.FindVisualParent<ExpandableTab>(this);
                

                if (!et.IsMouseOver)
                    m_expandableWindow.Close();
            }
        }

        private void parent_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_expandableWindow != null && !m_expandableWindow.IsMouseOver)
                m_expandableWindow.Close();
        }

        private void m_expandableWindow_Closed(object sender, EventArgs e)
        {
            ToggleState();
        }

        /// <summary>
        /// Accepts only types whose direct base type is ExpandableWindow; any other type leaves
        /// m_type unchanged.
        /// </summary>
        public void SetWindow(Type type)
        {
            //make sure this is a derivative of ExpandableWindow
            if (type.BaseType == typeof(ExpandableWindow))
            {
                //header window expected be be of type ExpandableWindow
                m_type = type;
            }
        }
    }
}
