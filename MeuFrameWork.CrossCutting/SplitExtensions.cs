/*
 * Splits strings into parts and reads or removes parts by position, giving null where a part is
 * missing.
 */
using System.Linq;

namespace MeuFrameWork.CrossCutting
{
    public static class SplitExtensions
    {
        public static string GetSplit(this string str, int index, char sep = '.')
        {
            var parts = str.Split(sep);
            // index is one-based here: "a.b.c" with index 2 gives "b". An index above the part
            // count gives null, but zero throws.
            return parts.Length >= index ? parts[index - 1] : null;
        }

        public static string GetParte(this string[] partes, int index)
        {
            if (partes == null)
                return null;

            // Here index is zero-based, and -1 selects the last part; an index past the end gives
            // null.
            if (index == -1)
                index = partes.Length - 1;

            return index < partes.Length ? partes[index] : null;
        }

        public static string[] GetLista(this string conteudo, char separador = '|')
        {
            // Blank content gives null rather than an empty array.
            return string.IsNullOrWhiteSpace(conteudo) ? null :
            conteudo.Contains(separador.ToString()) ? conteudo.Split(separador) :
            new string[] { conteudo };
        }

        public static string[] RemLista(this string[] partes, int index, int count)
        {
            if (partes == null)
                return null;

            if (index == -1)
                index = partes.Length - 1;

            var lista = partes.ToList();
            lista.RemoveRange(index, count);

            return lista.ToArray();
        }
    }
}
