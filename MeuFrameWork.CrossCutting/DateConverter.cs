/*
 * Converts a DateTime to quoted text in the layout yyyy-MM-ddTHH:mm:ss and back, using
 * StrConverter to add and remove the quotes.
 */
using System;
using System.Globalization;

namespace MeuFrameWork.CrossCutting
{
    public class DateConverter : IValueConverter
    {
        IValueConverter _converterStr;

        public DateConverter()
        {
            _converterStr = new StrConverter();
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // Seconds are the finest unit kept; milliseconds and time zone are dropped.
            var valStr = ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss");
            // StrConverter wraps the text in double quotes, so it can go straight into JSON.
            return _converterStr.Convert(valStr, null, null, null);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valStr = value != null ? value.ToString() : null;
            // Null or empty input gives null.
            if (valStr.IsEmpty()) return null;
            var texto = _converterStr.ConvertBack(valStr, null, null, null);
            // Once StrConverter has removed the quotes, the text is parsed as a date and time in
            // the DataHoraInv layout.
            return texto == null ? default(DateTime?) : texto.ToString().ObterDataHora(DataHoraTipo.DataHoraInv);
        }
    }
}
