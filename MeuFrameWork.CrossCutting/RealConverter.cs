/*
 * Converts float, double and decimal values to text and back for JSON.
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
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Read with the invariant culture that Convert writes, into the member's own type; null
            // and text that is not a number stay null.
            var texto = value?.ToString();
            if (!double.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out var numero)) return null;
            return targetType.GetBaseType() == typeof(decimal) ? decimal.Parse(texto, NumberStyles.Float, CultureInfo.InvariantCulture) : System.Convert.ChangeType(numero, targetType.GetBaseType());
        }
    }
}
