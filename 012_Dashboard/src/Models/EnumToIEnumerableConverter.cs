/*
 * Turns an enum value into the list of all its members, as items for a ComboBox. The list is built
 * once per enum type and is cached in this converter instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace Dashboard.Models
{
    /// <summary>
    /// Convert System.Enum to System.IEnumerable, mostly for binding to a ComboBox
    /// </summary>
    public class EnumToIEnumerableConverter : IValueConverter
    {
        Dictionary<Type, List<object>> cache = new Dictionary<Type, List<object>>();
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Type enumType = value.GetType();
            if (!this.cache.ContainsKey(enumType))
            {
                // IsLiteral keeps only the enum's constants. It skips the instance field that
                // holds the underlying value.
                IEnumerable<FieldInfo> fields = enumType.GetFields().Where(field => field.IsLiteral);
                List<object> values = new List<object>();

                foreach (FieldInfo field in fields)
                {
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attributes != null && attributes.Length > 0)
                    {
                        // A member with a Description attribute is listed by that text. Any other
                        // member is listed as the enum value itself.
                        values.Add(attributes[0].Description);
                    }
                    else
                    {
                        values.Add(field.GetValue(value));
                    }
                }

                // Later calls for the same enum type return this same list object, without
                // reflecting again.
                this.cache[enumType] = values;
            }
            return this.cache[enumType];
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
