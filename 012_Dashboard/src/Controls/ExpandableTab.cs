/*
 * Provides a tab item whose header holds an expander button; when the button is enabled, clicking
 * the header opens a flyout window that lists the tab's inner tabs. The header's mouse-down
 * handler toggles the flyout, or, when the expander is disabled, selects this tab and its first
 * inner tab. The flyout is created by reflection from the window type given to SetWindowType and
 * is placed just below the header. It closes on mouse leave, on a list selection or on a second
 * click, and its Closed handler clears m_expandableWindow so the next click builds a new one. A
 * list selection selects the inner tab at the same index, so the list order must match the inner
 * TabControl's order.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Dashboard.Models;
using Dashboard.Helpers;
using Common.Logging;

namespace Dashboard.Controls
{
    class ExpandableTab : TabItem
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ExpandableTab));

        private ExpandableHeader m_expandableHeader;

        //Member variable
        private bool m_bExpanderEnabled;

        /// <summary>
        /// Non-null while a flyout is open; only the Closed handler resets it to null.
        /// </summary>
        private ExpandableWindow m_expandableWindow;

        private Type m_type;//this is the window type that will be invoked.

        /// <summary>
        /// Passed as the single constructor argument when the flyout window is created.
        /// </summary>
        private Type m_modelType;//this is the temporary model for use with test case data

        //Constructor
        public ExpandableTab()
        {
            m_bExpanderEnabled = false;
            m_expandableHeader = new ExpandableHeader();
            this.Header =  m_expandableHeader;
            m_expandableHeader.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(m_expandableHeader_PreviewMouseDown);
        }

       

        public string Title
        {
            // Assumes Header is still the ExpandableHeader set in the constructor; if it is not,
            // the cast throws.
            get { return ((ExpandableHeader)this.Header).w_label_name.Text.ToString(); }
            set { ((ExpandableHeader)this.Header).w_label_name.Text = value; }

        }


        public bool ExpanderEnabled 
        {
            get { return m_bExpanderEnabled; }
            set { m_bExpanderEnabled = value; }
        }

        public void SetWindowType(Type type)
        {
            m_type = type;
            m_expandableHeader.w_button_expander.SetWindow(type);
        }

        public void SetWindowType(Type type, Type modelType)
        {
            m_type = type;
            m_modelType = modelType;
            m_expandableHeader.w_button_expander.SetWindow(type);
        }


        public Visibility ExpanderVisibility
        {
            get { return m_expandableHeader.w_button_expander.Visibility; }
            set
            {

                // Hidden disables the expander and Visible enables it; Collapsed changes only the
                // button's visibility and leaves the enabled flag unchanged.
                if (value == Visibility.Hidden)
                {
                    m_bExpanderEnabled = false;
                }
                if (value == Visibility.Visible)
                {
                    m_bExpanderEnabled = true;
                }
                m_expandableHeader.w_button_expander.Visibility = value;

            }
        }

        //Overidden Methods
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);

            UIElement content = this.Content as UIElement;

            if (content != null && m_bExpanderEnabled)
            {
                m_expandableHeader.w_button_expander.Open();
                m_expandableHeader.w_button_expander.Visibility = Visibility.Visible;
            }
            log.Info("SELECTED ITEM IS: " + (this.Content == null ? null : this.Content.GetType()));
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            if (m_bExpanderEnabled)
            {
                m_expandableHeader.w_button_expander.Close();
                m_expandableHeader.w_button_expander.Visibility = Visibility.Hidden;
            }
            log.Info("UNSELECTED ITEM IS: " + (this.Content == null ? null : this.Content.GetType()));
        }


        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (m_bExpanderEnabled)
            {
                m_expandableHeader.w_button_expander.Visibility = Visibility.Visible;
            }
        }


        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);


            // The button stays visible on the selected tab and is hidden on the others, whether or
            // not the expander is enabled.
            if (!IsSelected)
            {
                m_expandableHeader.w_button_expander.Visibility = Visibility.Hidden;
            }

            //We can only implement a leave event on the tab that is associated with the open flyout window
            //If it is a tab flyout
            if (m_expandableWindow != null)
            {
                // Leaving the tab closes the flyout unless the pointer has moved onto the flyout.
                if (!m_expandableWindow.IsMouseOver)
                {
                    m_expandableWindow.Close();
                }
            }
        }


        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // Base is not called, and Handled is reset to false so the tunnelling event still
            // reaches the header's handler.
            e.Handled = false;
        }


        //Custom Methods
        protected void m_expandableHeader_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            log.Info("EXPANDABLE HEADER MOUSE DOWN FIRING");
            if (m_bExpanderEnabled)
            {
                m_expandableHeader.w_button_expander.Visibility = Visibility.Visible;

                // A second header click while the flyout is open closes it instead of opening
                // another.
                if (m_expandableWindow != null)
                {
                    m_expandableWindow.Close();
                }
                else
                {
                    // Only WindowTabExpanded is created here; any other type set through
                    // SetWindowType opens nothing.
                    if (m_type != null && m_type == typeof(WindowTabExpanded))
                    {
                        // Activator picks the constructor that takes the model Type as its only
                        // argument.
                        m_expandableWindow = System.Activator.CreateInstance(m_type, new object[] { m_modelType }) as ExpandableWindow;
                        m_expandableWindow.Closed += new EventHandler(m_expandableWindow_Closed);
                        m_expandableWindow.MouseLeave += new MouseEventHandler(m_expandableWindow_MouseLeave);

                        ((WindowTabExpanded)m_expandableWindow).w_listview_Tab.SelectionChanged -= new SelectionChangedEventHandler(w_listview_Tab_SelectionChanged);
                        ((WindowTabExpanded)m_expandableWindow).w_listview_Tab.SelectionChanged += new SelectionChangedEventHandler(w_listview_Tab_SelectionChanged);

                        //This is where we invoke the show window 
                        m_expandableWindow.Width = this.ActualWidth;

                        m_expandableWindow.Owner = Application.Current.MainWindow;
                        m_expandableWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                        // The flyout is placed at the header's top-left screen point after
                        // UIHelper.GetDpiSafeLocation adjusts it, then moved down by the tab's
                        // height.
                        Point pos = ((ExpandableHeader)sender).PointToScreen(new Point(0, 0));

                        pos = UIHelper.GetDpiSafeLocation(pos);

                        // For example, an adjusted header point of (100, 40) and a tab height of
                        // 30 give Top 70 and Left 100, so the flyout sits right under the tab and
                        // is as wide as it.
                        m_expandableWindow.Top = pos.Y + this.ActualHeight;
                        m_expandableWindow.Left = pos.X;
                        // Show returns at once for a modeless flyout, while ShowDialog blocks
                        // until the dialog closes, so its Closed handler has already run when the
                        // next line executes.
                        if (m_expandableWindow.WindowType == ExpandableWindow.EnumType.Modeless)
                        {
                            m_expandableWindow.Show();
                        }
                        else
                        {
                            m_expandableWindow.ShowDialog();
                        }

                        // For a modeless flyout this toggle marks the button open, and the Closed
                        // handler toggles it back.
                        m_expandableHeader.w_button_expander.ToggleState();
                    }
                }
            }
            else
            {
                // With the expander disabled, a click only selects this tab and its first inner
                // tab; Content must be a TabControl here or the next line throws.
                IsSelected = true;
                TabControl tabControl = this.Content as TabControl;
                tabControl.SelectedIndex = 0;
            }
            // Marking the click handled stops further routing of the mouse-down.
            e.Handled = true;
        }

        //When we open an expanded tab via a tabitem we want to show the active tab and any previous tab click.
        void w_listview_Tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles, so handling it here keeps it from reaching selectors above
            // the list.
            e.Handled = true;
            MenuItemModel item = (e.OriginalSource as ListView).SelectedItem as MenuItemModel;
            if (item != null)
            {
                //Select the underlying tab on the current window
                int index = (e.OriginalSource as ListView).SelectedIndex;

                // The list index is used directly as the inner tab index; for example, the third
                // list entry selects the third inner tab.
                TabControl tabControl = this.Content as TabControl;

                tabControl.SelectedIndex = index;

                TabItem item2 = (tabControl as TabControl).SelectedItem as TabItem;
                if (item2 != null)
                {
                    (item2.Content as Dashboard.Controls.BasePlaceholder).IsSelected = true;  

                    log.Info("Help!!! " + tabControl.SelectedIndex);
                    if (!IsSelected)
                    {
                        // Selecting this outer tab is queued at Render priority rather than done
                        // inline, so it runs after the current selection handling returns.
                        Application.Current.Dispatcher.BeginInvoke(new Action<ExpandableTab>((t) =>
                        {
                            IsSelected = true;
                        }), System.Windows.Threading.DispatcherPriority.Render, this);
                    }
                }

                //And close the window so it can be reopened when composed
                if (m_expandableWindow != null)
                {
                    m_expandableWindow.Close();
                }
            }
        }

        //We can only implement a leave event on the tab that is associated with the open flyout window
        //If it is a tab flyout
        void m_expandableWindow_MouseLeave(object sender, MouseEventArgs e)
        {
            // The check is deferred through the dispatcher, so IsMouseOver is read after the
            // current mouse event finishes.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
           {

               if (m_expandableWindow != null)
               {
                   // The flyout closes unless the pointer is over both the flyout and the header.
                   if (!m_expandableWindow.IsMouseOver || !m_expandableHeader.IsMouseOver)
                   {
                       m_expandableWindow.Close();
                   }
               }
           }), null);
        }

        void m_expandableWindow_Closed(object sender, EventArgs e)
        {
            // Clearing the field lets the next header click create a new flyout instead of closing
            // a dead one.
            m_expandableWindow = null;
            m_expandableHeader.w_button_expander.ToggleState();
        }
    }
}
