/*
 * Unwraps Nullable<T> to T, so int? gives int, and returns other types unchanged.
 */
using System;
using System.Linq;

namespace MeuFrameWork.CrossCutting
{
    public static class BaseTypeExtensions
    {
        public static Type GetBaseType(this Type type) => type.IsTypeNullable() ? type.GetGenericArguments().First() : type;

        public static bool IsTypeNullable(this Type type) => type == typeof(Nullable) || type.Name.StartsWith("Nullable");
    }
}
