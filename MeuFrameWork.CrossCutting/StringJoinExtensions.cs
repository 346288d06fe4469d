/*
 * Joins mixed values into one delimited string and splits it back. String arrays are flattened,
 * strings are added as they are, other objects go through ToString, and nulls are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeuFrameWork.CrossCutting {
    public static class StringJoinExtensions {
        public static string GetJoin(this string delim, params object[] values)
        {
            var lista = new List<string>();

            foreach (var item in values)
            {
                if (item == null)
                    continue;

                if (item is string[] textos)
                    lista.AddRange(textos);
                else if (item is string texto)
                    lista.Add(texto);
                else if (item != null)
                    lista.Add(item.ToString());
            }

            return string.Join(delim, lista);
        }

        public static string[] GetJoins(this string sepa, params object[] values)
        {
            // Splits on only the first character of sepa, so an empty sepa throws, and any value
            // that contains that character splits into extra parts.
            return sepa.GetJoin(values).Split(sepa[0]);
        }

        public static string GetString(this string[] values, string sepa = null)
        {
            return string.Join(sepa, values);
        }
    }
}
