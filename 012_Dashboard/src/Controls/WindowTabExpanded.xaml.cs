/*
 * A modeless expandable window whose data context is a new instance of the menu type passed to the
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ZalviRa.Elements.Hydrogen.Service;
using ZalviRa.Elements.Hydrogen.Domain;
using Dashboard.Utilities;

namespace Dashboard.Controls
{
    public partial class WindowTabExpanded : ExpandableWindow
    {
        public WindowTabExpanded(Type menuType)
        {
            this.InitializeComponent();
            // Activator.CreateInstance needs a public parameterless constructor on menuType and
            // throws without one.
            this.DataContext = Activator.CreateInstance(menuType);
        }

        public override EnumType WindowType
        {
            get { return EnumType.Modeless; }
        }

        private void w_listview_Tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Leaves the event unhandled so it keeps routing to the parent elements.
            e.Handled = false;
        }
    }
}
