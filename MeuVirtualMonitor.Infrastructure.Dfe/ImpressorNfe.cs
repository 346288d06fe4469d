/*
 * Wraps a DanfeFrNfe report for one processed NF-e so it can be exported to PDF, printed or
 * previewed through IImpressorDFe. The constructor builds the print configuration and then the
 * report. Every method delegates to that same report instance, so each ImpressorNfe serves exactly
 * the invoice it was built with.
 */
using NFe.Classes;
using NFe.Danfe.Base.NFe;
using NFe.Danfe.Fast.NFe;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
	/// Classe de impressão do DANFE NFE
	/// </summary>
	public class ImpressorNfe : IImpressorDFe
    {
        /// <summary>
        /// Impressão do documento
        /// </summary>
        private readonly DanfeFrNfe _danfe;

        /// <summary>
        /// Configuração da impressão.
        /// </summary>
        private readonly ConfiguracaoDanfeNfe _config;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="proc">Documento a ser impresso</param>
        /// <param name="logoMarca">Logo da marca</param>
        /// <param name="documentoCancelado">Documento cancelado?</param>
        public ImpressorNfe(nfeProc proc, byte[] logoMarca, bool documentoCancelado)
        {
            // The canhoto summary and the continuation page counter are always on. Only the logo
            // and the cancelled flag come from the caller.
            _config = new ConfiguracaoDanfeNfe(logoMarca, exibirResumoCanhoto: true, documentoCancelado: documentoCancelado, exibirPaginadorContinuacao: true);
            // The report must be built after _config because it receives that configuration. The
            // two trailing arguments are passed as empty strings.
            _danfe = new DanfeFrNfe(proc, _config, "", "");
        }

        /// <summary>
        /// Exporta o documento em formato PDF
        /// </summary>
        /// <param name="arquivo"></param>
        public void ExportarPdf(string arquivo)
        {
            // The path is handed straight to the report; no check is made on it here.
            this._danfe.ExportarPdf(arquivo);
        }

        /// <summary>
        /// Imprime o documento
        /// </summary>
        /// <param name="exibirDialogo">exibir a configuração da impressora</param>
        /// <param name="impressora">Impressora correspondente</param>
        public void Imprimir(bool exibirDialogo = true, string impressora = "") => this._danfe.Imprimir(exibirDialogo, impressora);

        /// <summary>
        /// Visualiza o documento
        /// </summary>
        /// <param name="modal">Visualizar aberto</param>
        public void Visualizar(bool modal = true) => this._danfe.Visualizar(modal);
    }
}
