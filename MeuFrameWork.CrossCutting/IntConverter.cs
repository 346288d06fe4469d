/*
 * Converts short, int and long values to unquoted text and back; null maps to null in both directions.
 */
using System;
using System.Globalization;

namespace MeuFrameWork.CrossCutting
{
    public class IntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Read into the member's own type; null and text that is not a whole number stay null.
            if (!long.TryParse(value?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var numero)) return null;
            return System.Convert.ChangeType(numero, targetType.GetBaseType());
        }
    }
}
