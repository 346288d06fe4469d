/*
 * Categories of the DataType table: five kinds of plain value, lists and other objects.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum DataTypeEnum
    {
        Bool,
        Date,
        Int,
        Real,
        Str,
        Lst,
        Obj
    }
}
