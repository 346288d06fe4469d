/*
 * Turns objects into JSON with JsonSerializer and reads JSON back into typed objects. The reader
 * walks the text one part at a time: GetTipoParte names the part that the current character opens
 * (a list, an object, a quoted text, or the value after a colon) and gives its closing token, and
 * each value is converted to its member's type by GetConvertBack. Members are matched by their
 * XmlElement name or their own name, ignoring case; unknown members are read and skipped. The
 * repositories keep their lists as JSON files in the Dados folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting
{
    public static class JsonExtensions
    {
        private const string _pastaDados = "Dados";

        /// <summary>
        /// With isNotElementNull false, members whose value is null are written as null instead of
        /// being left out.
        /// </summary>
        public static string GetJsonFromObject<T>(this T obj, bool isNotElementNull = true)
        {
            var flags = isNotElementNull ? null : new[] { JsonSerializeEnum.PriMinuscula, JsonSerializeEnum.XmlElement };
            return new JsonSerializer(flags).Serialize(obj);
        }

        public static T GetObjectFromJson<T>(this string json)
        {
            if (json.IsEmpty()) return default(T);
            var posicao = 0;
            return (T)LerParte(json, ref posicao, typeof(T));
        }

        /// <summary>
        /// Reads the list kept in nomeArquivo inside pasta, or inside the Dados folder when pasta is
        /// null; a missing file gives an empty list.
        /// </summary>
        public static List<T> GetListaFromJson<T>(this string nomeArquivo, string pasta)
        {
            var json = ArquivoDiretorio.CarregarArquivo(GetCaminhoJson(nomeArquivo, pasta));
            return json.GetObjectFromJson<List<T>>() ?? new List<T>();
        }

        public static void SetListaFromJson<T>(this string nomeArquivo, List<T> lista)
        {
            ArquivoDiretorio.GravarArquivo(GetCaminhoJson(nomeArquivo, null), lista.GetJsonFromObject());
        }

        private static string GetCaminhoJson(string nomeArquivo, string pasta) =>
            Path.Combine(pasta ?? CaminhoPadrao.GetPathSubPasta(_pastaDados), nomeArquivo);

        /// <summary>
        /// A null tipo reads the part without building anything, for members the type lacks.
        /// </summary>
        private static object LerParte(string json, ref int posicao, Type tipo)
        {
            PularEspacos(json, ref posicao);
            var parte = json[posicao].ToString().GetTipoParte(out _, out var fin);
            switch (parte)
            {
                case JsonParteEnum.Obj:
                    return LerObj(json, ref posicao, tipo, fin);
                case JsonParteEnum.Lst:
                    return LerLst(json, ref posicao, tipo, fin);
                case JsonParteEnum.Atr:
                    return LerTexto(json, ref posicao, fin).GetConvertBack(tipo);
                default:
                    return LerValor(json, ref posicao, tipo);
            }
        }

        private static object LerObj(string json, ref int posicao, Type tipo, string fin)
        {
            var obj = tipo == null ? null : Activator.CreateInstance(tipo, true);
            posicao++;
            while (!IsFim(json, ref posicao, fin))
            {
                var nome = LerParte(json, ref posicao, typeof(string)) as string;
                PularEspacos(json, ref posicao);
                if (json[posicao].ToString().GetTipoParte(out var ini, out _) != JsonParteEnum.Val)
                    throw new FormatException("JSON invalido na posicao " + posicao);
                posicao += ini.Length;

                var prop = GetPropriedade(tipo, nome);
                var valor = LerParte(json, ref posicao, prop?.PropertyType);
                if (obj != null && prop != null && prop.CanWrite)
                    prop.SetValue(obj, valor);
            }
            return obj;
        }

        private static object LerLst(string json, ref int posicao, Type tipo, string fin)
        {
            var lista = tipo == null ? null : (IList)Activator.CreateInstance(tipo);
            var tipoItem = lista?.GetBaseType();
            posicao++;
            while (!IsFim(json, ref posicao, fin))
            {
                var item = LerParte(json, ref posicao, tipoItem);
                lista?.Add(item);
            }
            return lista;
        }

        /// <summary>
        /// Gives the quoted text with its quotes; a backslash keeps the next character inside it.
        /// </summary>
        private static string LerTexto(string json, ref int posicao, string fin)
        {
            var inicio = posicao++;
            while (json[posicao] != fin[0])
                posicao += json[posicao] == '\\' ? 2 : 1;
            posicao++;
            return json.Substring(inicio, posicao - inicio);
        }

        /// <summary>
        /// A bare value (number, true, false or null) runs up to the next separator or closing
        /// token.
        /// </summary>
        private static object LerValor(string json, ref int posicao, Type tipo)
        {
            var inicio = posicao;
            while (posicao < json.Length && ",}] \t\r\n".IndexOf(json[posicao]) < 0)
                posicao++;
            var valor = json.Substring(inicio, posicao - inicio);
            return valor == "null" ? null : valor.GetConvertBack(tipo);
        }

        /// <summary>
        /// Skips the comma between two items, then tells whether the closing token comes next and
        /// steps over it.
        /// </summary>
        private static bool IsFim(string json, ref int posicao, string fin)
        {
            PularEspacos(json, ref posicao);
            if (json[posicao] == ',')
            {
                posicao++;
                PularEspacos(json, ref posicao);
            }
            if (string.CompareOrdinal(json, posicao, fin, 0, fin.Length) != 0)
                return false;
            posicao += fin.Length;
            return true;
        }

        private static void PularEspacos(string json, ref int posicao)
        {
            while (posicao < json.Length && char.IsWhiteSpace(json[posicao]))
                posicao++;
        }

        private static PropertyInfo GetPropriedade(Type tipo, string nome) =>
            tipo?.GetProperties().FirstOrDefault(p =>
                string.Equals(nome, p.Name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(nome, p.GetAttributeProp<XmlElementAttribute>()?.ElementName, StringComparison.OrdinalIgnoreCase));
    }
}
