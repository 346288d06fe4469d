/*
 * Base of ConfiguracaoDFe: the service settings, the emitter and the CSC that a DFe request
 * configures, each created empty with the instance so that ConfiguracaoDFe.SetConfig only fills
 * them in.
 */
using NFe.Classes.Informacoes.Emitente;
using NFe.Utils;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// Configuração da aplicação para os serviços da NF-e/NFC-e
    /// </summary>
    public class ConfiguracaoApp
    {
        /// <summary>
        /// Configurações dos serviços
        /// </summary>
        public ConfiguracaoServico CfgServico { get; set; } = new ConfiguracaoServico();

        /// <summary>
        /// Emitente dos documentos
        /// </summary>
        public emit Emitente { get; set; } = new emit();

        /// <summary>
        /// Configuração do CSC da nota
        /// </summary>
        public ConfiguracaoCsc ConfiguracaoCsc { get; set; } = new ConfiguracaoCsc(null, null);
    }
}
