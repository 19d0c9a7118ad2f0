/*
 * Base window whose subclasses must report whether they are modal or modeless.
 */
using System.Windows;

namespace Dashboard.Controls
{
	public abstract class ExpandableWindow : Window
	{
		public abstract EnumType WindowType
		{
			get;
		}
		public enum EnumType
		{
			Modal,
			Modeless
		};
	}
}
