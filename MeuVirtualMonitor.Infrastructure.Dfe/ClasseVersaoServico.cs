using DFe.Classes.Entidades;
using DFe.Classes.Flags;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// Classe que controle qual versão do serviço vai ser utilizada no envio do XML
    /// </summary>
    public class ClasseVersaoServico
    {
        /// <summary>
        /// Estado de envio para transmissão do documento fiscal
        /// </summary>
        public Estado UF { get; set; }

        /// <summary>
        /// Modelo do Documento Fiscal
        /// </summary>
        public ModeloDocumento Mod { get; set; }

        /// <summary>
        /// Tipo de ambiente de envio do documento Fiscal
        /// </summary>
        public TipoAmbiente Amb { get; set; }

        /// <summary>
        /// Versão do Serviço Recepção Evento
        /// </summary>
        public DFe.Classes.Flags.VersaoServico RecepcaoEvento { get; set; }

        /// <summary>
        /// Versão do Serviço Recepção
        /// </summary>
        public DFe.Classes.Flags.VersaoServico Recepcao { get; set; }

        /// <summary>
        /// Versão do Serviço Retorno Recepção
        /// </summary>
        public DFe.Classes.Flags.VersaoServico RetRecepcao { get; set; }

        /// <summary>
        /// Versão do Serviço de Consulta Cadastro
        /// </summary>
        public DFe.Classes.Flags.VersaoServico ConsultaCadastro { get; set; }

        /// <summary>
        /// Versão do Serviço de Inutilização
        /// </summary>
        public DFe.Classes.Flags.VersaoServico Inutilizacao { get; set; }

        /// <summary>
        /// Versão do Serviço de Consulta Protocolo
        /// </summary>
        public DFe.Classes.Flags.VersaoServico ConsultaProtocolo { get; set; }

        /// <summary>
        /// Versão do Serviço de Status do Serviço
        /// </summary>
        public DFe.Classes.Flags.VersaoServico StatusServico { get; set; }

        /// <summary>
        /// Versão do Serviço de Autorização
        /// </summary>
        public DFe.Classes.Flags.VersaoServico Autorizacao { get; set; }

        /// <summary>
        /// Versão do Serviço de Retorno da Autorização
        /// </summary>
        public DFe.Classes.Flags.VersaoServico RetAutorizacao { get; set; }

        /// <summary>
        /// Versão do Serviço de distribuição DFe
        /// </summary>
        public DFe.Classes.Flags.VersaoServico DistribuicaoDFe { get; set; }

        /// <summary>
        /// Versão do Serviço de Consulta do Destinatário
        /// </summary>
        public DFe.Classes.Flags.VersaoServico ConsultaDest { get; set; }

        /// <summary>
        /// Versão do Serviço de Download da NF-e
        /// </summary>
        public DFe.Classes.Flags.VersaoServico DownloadNF { get; set; }
    }
}
