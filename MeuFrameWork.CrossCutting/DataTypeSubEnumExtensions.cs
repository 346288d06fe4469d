/*
 * Classifies a CLR type as list, object or simple value by looking it up in the DataType table and
 * translating its DataTypeEnum category.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public static class DataTypeSubEnumExtensions
    {
        public static bool IsLst(this DataTypeSubEnum type) => type.In(DataTypeSubEnum.Lst);

        public static bool IsObj(this DataTypeSubEnum type) => type.In(DataTypeSubEnum.Obj);

        public static bool IsVal(this DataTypeSubEnum type) => type.In(DataTypeSubEnum.Val);

        public static DataTypeSubEnum? GetDataTypeSub(this Type type)
        {
            var dataType = type.GetDataType();
            // The checks read the DataTypeEnum category, so Bool, Date, Int, Real and Str all map
            // to Val.
            if (dataType.ElementType.IsObj())
                return DataTypeSubEnum.Obj;

            if (dataType.ElementType.IsLst())
                return DataTypeSubEnum.Lst;

            if (dataType.ElementType.IsVal())
                return DataTypeSubEnum.Val;

            return null;
        }
    }
}
