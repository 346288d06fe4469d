/*
 * Groups DataTypeEnum members into list, object and value categories, with Bool, Date, Int, Real
 * and Str counted as values.
 */
namespace MeuFrameWork.CrossCutting
{
    public static class DataTypeEnumExtensions
    {
        public static bool IsLst(this DataTypeEnum type) => type.In(DataTypeEnum.Lst);

        public static bool IsObj(this DataTypeEnum type) => type.In(DataTypeEnum.Obj);

        public static bool IsVal(this DataTypeEnum type) => type.In(DataTypeEnum.Bool, DataTypeEnum.Date, DataTypeEnum.Int, DataTypeEnum.Real, DataTypeEnum.Str);
    }
}
