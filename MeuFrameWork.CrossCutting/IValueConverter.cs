/*
 * Converts a value to its text form and back; the converters of DataTypeExtensions implement it.
 */
using System;
using System.Globalization;

namespace MeuFrameWork.CrossCutting
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
