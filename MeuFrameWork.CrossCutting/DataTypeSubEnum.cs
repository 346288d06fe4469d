/*
 * The three shapes a member takes in JSON: a list, an object or a plain value.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum DataTypeSubEnum
    {
        Lst,
        Obj,
        Val
    }
}
