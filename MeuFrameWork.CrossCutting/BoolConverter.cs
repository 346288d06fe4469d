/*
 * Converts between bool and the text "true" or "false" for JSON output.
 */
using System;
using System.Globalization;

namespace MeuFrameWork.CrossCutting
{
    public class BoolConverter : IValueConverter
    {
        private const string _true = "true";
        private const string _false = "false";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            return (bool)value ? _true : _false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the exact string "true" gives true; "True", "1", a boxed bool true and null all
            // give false.
            return _true.Equals(value);
        }
    }
}
