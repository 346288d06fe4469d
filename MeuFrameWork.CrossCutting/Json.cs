/*
 * Links each JsonParteEnum value to the delimiter patterns that mark that kind of JSON part, and
 * finds which kind a given token opens. Each pattern is written as an opening token, then (.*?),
 * then a closing token. GetTipoParte splits the pattern at (.*?) to recover the two tokens.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class JsonParteAttribute : Attribute
    {
        /// <summary>
        /// One enum value can carry several patterns.
        /// </summary>
        public String[] Value { get; private set; }
        public JsonParteAttribute(params String[] value) { Value = value; }   
    }
    public static class JsonParteEnumExtensions
    {
        public static JsonParteAttribute ToJsonParteAttr(this JsonParteEnum tipo)
        {
            return tipo.GetAttributeEnum<JsonParteAttribute>();
        }
        /// <summary>
        /// One-line checks for each kind of part.
        /// </summary>
        public static Boolean IsLst(this JsonParteEnum tipo) { return tipo.In(JsonParteEnum.Lst); }
        public static Boolean IsObj(this JsonParteEnum tipo) { return tipo.In(JsonParteEnum.Obj); }
        public static Boolean IsAtr(this JsonParteEnum tipo) { return tipo.In(JsonParteEnum.Atr); }
        public static Boolean IsVal(this JsonParteEnum tipo) { return tipo.In(JsonParteEnum.Val); }
    }
    public static class JsonParteExtensions
    {
        public static JsonParteEnum? GetTipoParte(this String letra, out String ini, out String fin)
        {
            ini = null;
            fin = null;

            // Enum values are tried in declared order, and the first match wins.
            var listaJsonParte = Enum.GetValues(typeof(JsonParteEnum));
            foreach (var jpe in listaJsonParte)
            {
                var tipo = (JsonParteEnum)jpe;
                var attr = tipo.ToJsonParteAttr();
                foreach (String x in attr.Value)
                {
                    // For example, the pattern {(.*?)} becomes {|} and splits into { and }.
                    String[] strs = x.Replace("(.*?)", "|").GetLista('|');
                    // Only the opening token is compared, and it must match exactly.
                    if (letra.Equals(strs.GetParte(0)))
                    {
                        ini = strs.GetParte(0);
                        fin = strs.GetParte(1);
                        return tipo;
                    }
                }
            }
            // When no pattern matches, ini and fin stay null.
            return null;
        }
    }
}
