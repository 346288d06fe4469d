/*
 * Maps a CLR type to its entry in a fixed table and uses that entry's converter to turn values
 * into text or back. GetDataType first normalizes the type, then searches the table by exact type
 * and falls back to the object entry. GetConvert and GetConvertBack pass the value's runtime type
 * through that lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeuFrameWork.CrossCutting
{
    public static class DataTypeExtensions
    {
        private static List<DataType> _dataTypes = new List<DataType>
        {
            new DataType(DataTypeEnum.Bool, new[] { typeof(bool) }, new BoolConverter()),
            new DataType(DataTypeEnum.Date, new[] { typeof(DateTime) }, new DateConverter()),
            new DataType(DataTypeEnum.Int, new[] { typeof(short), typeof(int), typeof(long) }, new IntConverter()),
            new DataType(DataTypeEnum.Real, new[] { typeof(float), typeof(double), typeof(decimal) }, new RealConverter()),
            new DataType(DataTypeEnum.Str, new[] { typeof(string) }, new StrConverter()),
            new DataType(DataTypeEnum.Lst, new[] { typeof(System.Collections.IList) }),
            new DataType(DataTypeEnum.Obj, new[] { typeof(Object) })
        };

        public static DataType GetDataType(this Type type)
        {
            // Any type whose name contains List, such as List<int> or ArrayList, is treated as
            // IList.
            if (type.Name.Contains("List"))
                type = typeof(System.Collections.IList);

            var typeBase = type.GetBaseType();

            // Matching is exact, so byte or a derived class falls through to the object entry.
            return _dataTypes.FirstOrDefault(x => x.Types.Contains(typeBase))
                ?? _dataTypes.FirstOrDefault(x => x.ElementType.IsObj());
        }

        public static string GetConvert(this object value)
        {
            if (value == null)
                return null;

            var dataType = GetDataType(value.GetType());
            // List and object entries have no converter, so values of those kinds return null from
            // both methods.
            return dataType.Converter?.Convert(value, value.GetType(), dataType, null).ToString();
        }

        /// <summary>
        /// type picks the converter when given; otherwise the value's own type does.
        /// </summary>
        public static object GetConvertBack(this object value, Type type = null)
        {
            if (value == null)
                return null;

            var dataType = GetDataType(type ?? value.GetType());
            return dataType.Converter?.ConvertBack(value, type ?? value.GetType(), dataType, null);
        }
    }
}
