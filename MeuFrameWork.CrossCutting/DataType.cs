/*
 * Links a category to the CLR types it covers and to an optional converter, which may be null.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class DataType
    {
        public DataTypeEnum ElementType { get; }
        public Type[] Types { get; }
        public IValueConverter Converter { get; }

        public DataType(DataTypeEnum elementType, Type[] types, IValueConverter converter = null)
        {
            ElementType = elementType;
            Types = types;
            Converter = converter;
        }
    }
}
