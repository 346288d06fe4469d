/*
 * Converts double values to text and back for JSON.
 */
using System;
using System.Globalization;

namespace MeuFrameWork.CrossCutting 
{ 

    public class RealConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // Invariant culture keeps a dot as the decimal separator, so 1.5 becomes "1.5" even
            // under the pt-BR culture, which would give "1,5".
            return ((double)value).ToString(CultureInfo.InvariantCulture);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parsing is left to ObterDouble; null stays null.
            return value == null ? default(double?) : value.ToString().ObterDouble();
        }
    }
}
