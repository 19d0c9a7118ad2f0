/*
 * Forwards the delete button's click as this control's own Click event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dashboard.Controls {
	public partial class TagControl : UserControl {
		public event RoutedEventHandler Click;
		public TagControl() {
			this.InitializeComponent();
		}
		void w_button_deleteTag_Click(Object sender, RoutedEventArgs e) {
			if(Click != null) {
				// Handlers receive this control as sender, not the inner button.
				this.Click(this, e);
			}
		}
	}
}
