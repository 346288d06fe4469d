/*
 * Holds a CSC token id and code as two strings. The public constructor sets both, and the private
 * parameterless one can only be called from inside the class.
 */
namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// Configuração do CSC da nota
    /// </summary>
    public class ConfiguracaoCsc
    {
        /// <summary>
        /// Id do token CSC
        /// </summary>
        public string CIdToken { get; set; }

        /// <summary>
        /// Código do CSC
        /// </summary>
        public string Csc { get; set; }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="cIdToken">Código do id token</param>
        /// <param name="csc">Código CSC</param>
        public ConfiguracaoCsc(string cIdToken, string csc)
        {
            // Neither value is checked, so null or empty strings are stored as given.
            this.CIdToken = cIdToken;
            this.Csc = csc;
        }

        /// <summary>
        /// Construtor privado da classe
        /// </summary>
        private ConfiguracaoCsc()
        {
        }
    }
}
