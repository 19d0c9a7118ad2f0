/*
 * Maps a CurrentViewEnum value to a view name string, IconView or ListView, for one-way bindings;
 * ConvertBack throws.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace Dashboard.Helpers
{
	class ViewTemplateConverter : IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			Controls.CurrentViewEnum y = (Controls.CurrentViewEnum)value;

			// IconView is the fallback, so ViewportView and any value outside the listed cases
			// also get IconView.
			string result = "IconView";
			switch ( y )
			{
				case Controls.CurrentViewEnum.IconView:
					result = "IconView";
					break;
				case Controls.CurrentViewEnum.ListView:
					result = "ListView";
					break;
				case Controls.CurrentViewEnum.ViewportView:
					result = "IconView";
					break;
				default:
					break;
			}

			return result;
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			throw new NotImplementedException( "The method or operation is not implemented." );
		}
	}
}
