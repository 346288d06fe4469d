/*
 * Splits a 44-character access key into its fixed-width fields, after checking the key's length
 * and check digit. Every property has a private setter, so outside code can only read what New
 * fills in. Fields stay as strings, which keeps leading zeros such as those in cUF, serie or nNF.
 */
namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// Chave no formato da NFCE
    /// </summary>
    public class DfeChaveAcesso
    {
        /// <summary>
        /// Código da UF do emitente do DFe.
        /// </summary>
        public string cUF { get; private set; }

        /// <summary>
        /// Ano e mês de emissão da DF-e
        /// </summary>
        public string AAMM { get; private set; }

        /// <summary>
        /// CNPJ do emitente
        /// </summary>
        public string CNPJ { get; private set; }

        /// <summary>
        /// Modelo do Documento Fiscal
        /// </summary>
        public string mod { get; private set; }

        /// <summary>
        /// Série do DFe, preencher com "0" no caso de NFC-e.
        /// </summary>
        public string serie { get; private set; }

        /// <summary>
        /// Número do Documento Fiscal
        /// </summary>
        public string nNF { get; private set; }

        /// <summary>
        /// Forma de emissão da DFe
        /// </summary>
        public string tpEmis { get; private set; }

        /// <summary>
        /// Caso tenha apenas 8 dígitos, o primeiro dígito será o 0.
        /// </summary>
        public string cNF { get; private set; }

        /// <summary>
        /// Dígito Verificador - Este dígito não participa da chave, 
        /// mas deverá ser acrescido à direita para a formação do QR Code.
        /// </summary>
        public string cDV { get; private set; }

        /// <summary>
        /// Cria uma instância a partir da chave
        /// </summary>
        /// <param name="chave">Chave do tipo string</param>
        /// <returns></returns>
        public static DfeChaveAcesso New(string chave)
        {
            // Validation has to come first, so that the fixed offsets below are read from a key
            // already checked for 44 characters and a matching last digit.
            chave.ValidarChaveAcesso();

            // The widths are contiguous, 2+4+14+2+3+9+1+8+1 = 44, so every character belongs to
            // exactly one field. For example, positions 20–21 give mod, 25–33 give nNF, and
            // position 43 alone gives cDV.
            return new DfeChaveAcesso
            {
                cUF = chave.Substring(0, 2),
                AAMM = chave.Substring(2, 4),
                CNPJ = chave.Substring(6, 14),
                mod = chave.Substring(20, 2),
                serie = chave.Substring(22, 3),
                nNF = chave.Substring(25, 9),
                tpEmis = chave.Substring(34, 1),
                cNF = chave.Substring(35, 8),
                cDV = chave.Substring(43, 1)
            };
        }
    }
}
