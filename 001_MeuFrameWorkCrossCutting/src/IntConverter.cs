/*
 * Converts int values to unquoted text and back; null maps to null in both directions.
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
            return ((int)value).ToString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parsing is left to ObterInteiro.
            return value == null ? default(int?) : value.ToString().ObterInteiro();
        }
    }
}
