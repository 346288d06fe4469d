/*
 * Computes and checks the modulo-11 check digit of an access key, and builds a fallback protocol
 * number from a parsed key. ValidarChaveAcesso works by recomputing GerarDigito over the first 43
 * characters and comparing the result with the 44th.
 */
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public static class DfeChaveAcessoExtensions
    {
        public const string InformeChaveAcesso = "Informe Chave Acesso";
        public const string ChaveAcessoInvalida = "Chave Acesso Invalida";

        /// <summary>
        /// Takes only the 43-character key body. Each character is multiplied by the digit at the
        /// same position in the constant weight string, and the products are summed.
        /// </summary>
        public static string GerarDigito(this string chaveAcesso)
        {
            CheckUtil.NotEmpty(chaveAcesso, InformeChaveAcesso);
            CheckUtil.That(chaveAcesso.Length != 43, "chaveAcesso", ChaveAcessoInvalida);

            int cMod = 0;
            int tot = 0;
            // Any non-digit character makes int.Parse throw a FormatException.
            for (int i = 42; i >= 0; i--)
                tot += int.Parse(chaveAcesso.Substring(i, 1)) * int.Parse("4329876543298765432987654329876543298765432".Substring(i, 1));

            cMod = 11 - (tot % 11);

            // A remainder of 0 or 1 gives digit 0, which also keeps the result to one character.
            // Any other remainder r gives 11 − r; for example, a total of 125 leaves remainder 4
            // and digit 7.
            if ((tot % 11) < 2)
                cMod = 0;

            return cMod.ToString();
        }

        public static void ValidarChaveAcesso(this string chaveAcesso)
        {
            CheckUtil.NotEmpty(chaveAcesso, InformeChaveAcesso);
            // The length must be checked before the Substring calls in the next check can index
            // position 43.
            CheckUtil.That(chaveAcesso.Length != 44, "chaveAcesso", ChaveAcessoInvalida);
            CheckUtil.That(chaveAcesso.Substring(0, 43).GerarDigito() != chaveAcesso.Substring(43, 1), "chaveAcesso", ChaveAcessoInvalida);
        }

        public static string GetNumeroProtocolo(this DfeChaveAcesso dfeChaveAcesso)
        {
            // Joins serie, tpEmis and cNF into 3+1+8 = 12 characters. GetProtocolo uses this when
            // the XML has no nProt.
            return string.Concat(dfeChaveAcesso.serie, dfeChaveAcesso.tpEmis, dfeChaveAcesso.cNF);
        }
    }
}
