/*
 * Turns a CurrentViewEnum value into Visible for ViewportView and Collapsed for every other view,
 * for one-way bindings only.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace Dashboard.Helpers
{
	class HeaderVisibilityConverter : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			// A value that is not a CurrentViewEnum throws on this cast.
			Controls.CurrentViewEnum y = (Controls.CurrentViewEnum)value;

			switch ( y )
			{
				case Controls.CurrentViewEnum.ViewportView:
					return Visibility.Visible;
				default:
					return Visibility.Collapsed;
			}
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			throw new NotImplementedException( "The method or operation is not implemented." );
		}
	}
}
