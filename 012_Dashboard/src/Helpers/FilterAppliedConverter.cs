using System;
using System.Text;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Dashboard.Helpers
{
    /// <summary>
    /// Converts a filter applied flag into a background brush
    /// </summary>
    public class FilterAppliedConverter : IValueConverter
    {
        /// <summary>
        /// Converts a filter applied value of true into a highlight brush, otherwise keeps the given brush or white
        /// </summary>
        /// <param name="value">Boolean to convert</param>
        /// <returns>A new value for the value</returns>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a bool and the parameter either null or a SolidColorBrush.
            // Anything else throws InvalidCastException.
            bool filtered = (bool)value;
            SolidColorBrush backColor = (SolidColorBrush)parameter;

            if (filtered)
            {
                // A true flag replaces any brush passed as the parameter.
                backColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffda7926");
            }
            // This is only null when the value is not filtered and no parameter was given, so it
            // falls back to white.
            if (backColor == null)    
            {
                backColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#ffffffff");

            }
            return backColor;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

}
