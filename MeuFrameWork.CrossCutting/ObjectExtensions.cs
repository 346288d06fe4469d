/*
 * Null checks written as extension calls, which also work on a null receiver.
 */
namespace MeuFrameWork.CrossCutting
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value) => value == null;

        public static bool NotNull(this object value) => value != null;
    }
}
