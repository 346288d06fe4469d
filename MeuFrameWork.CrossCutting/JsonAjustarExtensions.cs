/*
 * Compacts JSON text by removing line breaks and every space outside quoted strings.
 */
using System.Text.RegularExpressions;

namespace MeuFrameWork.CrossCutting
{
    public static class JsonAjustarExtensions
    {
        public static string AjustarJson(this string conteudo)
        {
            // Runs of spaces are collapsed first, so doubled spaces inside quotes also shrink to
            // one, and then spaces outside quotes are dropped; for example, { "a  b" :  1 }
            // becomes {"a b":1}.
            conteudo = AjustarEspacosDuplos(conteudo);
            conteudo = AjustarEspacos(conteudo);
            return conteudo;
        }
        private static string AjustarEspacosDuplos(this string conteudo)
        {
            // Null or empty input gives null.
            if (conteudo.IsEmpty()) return null;
            conteudo = conteudo.Replace("\r", "").Replace("\n", "").Trim();
            Regex regex = new Regex(@"[ ]{2,}", RegexOptions.None);
            conteudo = regex.Replace(conteudo, " ");
            return conteudo;
        }
        private static string AjustarEspacos(this string conteudo)
        {
            if (conteudo.IsEmpty()) return null;
            var retorno = string.Empty;
            var dentroAspas = false;
            foreach (var letra in conteudo)
            {
                // Every double quote flips the state, so strings are tracked only by counting
                // quotes.
                if (letra == '"') dentroAspas = !dentroAspas;
                if (letra == ' ' && !dentroAspas) continue;
                retorno += letra;
            }
            return retorno;
        }
    }
}
