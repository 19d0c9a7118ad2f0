using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Dashboard.Models
{
    /// <summary>
    /// Convert System.Enum to System.Int, mostly for binding to a ComboBox
    /// </summary>
    public class EnumToIntConverter : IValueConverter
    {
        /// <summary>
        /// The value must be an enum whose underlying type is int, or the unboxing cast throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Case-insensitive; accepts either a member name or a numeric string.
            return Enum.Parse(targetType, value.ToString(), true);
        }
    }
}
