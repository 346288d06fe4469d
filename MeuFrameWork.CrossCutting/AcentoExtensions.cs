/*
 * Removes accents from text: RemoveAcento swaps each accented Latin letter for its plain one
 * through a table, and RemoveAcentoEncoding decomposes the text into Unicode normal form D and
 * drops the combining marks.
 */
using System.Globalization;
using System.Linq;
using System.Text;

namespace MeuFrameWork.CrossCutting
{
    public static class AcentoExtensions
    {
        private const string _comAcento = "ÀÁÂÃÄÇÈÉÊËÌÍÎÏÑÒÓÔÕÖÙÚÛÜÝàáâãäçèéêëìíîïñòóôõöùúûüýÿ";
        private const string _semAcento = "AAAAACEEEEIIIINOOOOOUUUUYaaaaaceeeeiiiinooooouuuuyy";

        public static string RemoveAcento(this string value)
        {
            if (value == null) return null;
            var letras = value.Select(letra => _comAcento.IndexOf(letra) is int i && i >= 0 ? _semAcento[i] : letra);
            return new string(letras.ToArray());
        }

        public static string RemoveAcentoEncoding(this string value)
        {
            if (value == null) return null;
            var letras = value.Normalize(NormalizationForm.FormD)
                .Where(letra => CharUnicodeInfo.GetUnicodeCategory(letra) != UnicodeCategory.NonSpacingMark);
            return new string(letras.ToArray()).Normalize(NormalizationForm.FormC);
        }
    }
}
