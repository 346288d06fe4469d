/*
 * Copies property values by matching names into a new instance of T, which needs a parameterless
 * constructor. SetMapper creates the target and then either fills it with SetMapperObj or, for an
 * IList source, lets SetMapperList build one new element per source row. The element type comes
 * from GetBaseType reading the target list's generic argument.
 */
using System;
using System.Collections;
using System.Reflection;

namespace MeuFrameWork.CrossCutting
{
    public static class MapperExtensions
    {
        public static T SetMapper<T>(this object model)
        {
            var result = Activator.CreateInstance<T>();
            if (model is IList lst)
                (result as IList).SetMapperList(lst);
            else
                result.SetMapperObj(model);

            return result;
        }

        private static void SetMapperObj(this object result, object model)
        {
            var propertyInfos = result.GetType().GetProperties();
            foreach (var item in propertyInfos)
            {
                var propriedadeModel = model.GetType().GetProperty(item.Name);
                if (propriedadeModel == null)
                    continue;

                var valor = propriedadeModel.GetValue(model);
                // Null source values are skipped, so the target keeps whatever its constructor
                // set.
                if (valor == null)
                    continue;

                item.SetValue(result, valor);
            }
        }

        private static void SetMapperList(this IList list, IList modelList)
        {
            var listBaseType = list.GetBaseType();
            foreach (var row in modelList)
            {
                var item = Activator.CreateInstance(listBaseType);
                item.SetMapperObj(row);
                list.Add(item);
            }
        }
    }   
}
