/*
 * Thin wrappers over Convert for boxed values, plus a helper that finds the element type of a
 * generic list.
 */
using System;
using System.Collections;
using System.Linq;

namespace MeuFrameWork.CrossCutting
{
    public static class TypeExtensions
    {
        public static bool ToBool(this object value) => Convert.ToBoolean(value);

        public static DateTime ToDate(this object value) => Convert.ToDateTime(value);

        public static int ToInt(this object value) => Convert.ToInt32(value);

        public static double ToReal(this object value) => Convert.ToDouble(value);

        public static string ToStr(this object value) => Convert.ToString(value);

        public static bool IsObjetoType(this Type type)
        {
            return type?.Name.Equals("Object") == true;
        }

        public static Type GetBaseType(this IList lista)
        {
            var baseTypeList = lista.GetType();
            // For a class derived from a generic list, such as a subclass of List<Customer>, the
            // generic argument sits on the base type; otherwise the list's own type carries it.
            // Single throws unless there is exactly one argument.
            var listaType = !baseTypeList.BaseType.IsObjetoType() ? baseTypeList.BaseType : baseTypeList;
            return listaType.GetGenericArguments().Single();
        }
    }
}
