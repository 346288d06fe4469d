/*
 * Wraps a DanfeFrNfce report for one processed NFC-e and offers PDF export, printing and preview
 * through IImpressorDFe. Two constructors build the configuration. One takes the sale-detail and
 * QR-layout choices as integers, casts them to library enums and uses 1.0 margins. The other fixes
 * the detail mode and uses 2.5 margins with the default QR layout. Both then create the report
 * from that configuration with empty URL and naming strings, and every method delegates to that
 * single report.
 */
using NFe.Classes;
using NFe.Danfe.Base;
using NFe.Danfe.Base.NFCe;
using NFe.Danfe.Fast.NFCe;
using NFe.Utils;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
	/// Classe de impressão do documento auxiliar NFCe
	/// </summary>
	public class ImpressorNfce : IImpressorDFe
    {
        /// <summary>
        /// Danfe
        /// </summary>
        private readonly DanfeFrNfce _danfe;

        /// <summary>
        /// Configuração do Danfe
        /// </summary>
        private readonly ConfiguracaoDanfeNfce _config;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="proc">Documento a ser impresso</param>
        /// <param name="logoMarca">Logo da marca</param>
        /// <param name="documentoCancelado">Documento cancelado?</param>
        public ImpressorNfce(nfeProc proc, byte[] logoMarca, bool documentoCancelado, int detalheVenda, int layoutQrCode)
        {

            // The same detalheVenda integer is cast to both the normal and the contingency detail
            // enums, so it selects the member with that numeric value in each. An enum cast does
            // not check range, so a value with no matching member is passed on unchanged, as is
            // layoutQrCode. Printing mode is the enum default and the QR code version is fixed at
            // version 1.
            _config = new ConfiguracaoDanfeNfce(
            (NfceDetalheVendaNormal)detalheVenda,
            (NfceDetalheVendaContigencia)detalheVenda,
            logoMarca: logoMarca,
            exibirResumoCanhoto: true,
            tamanhoMargemEsquerda: 1.0f,
            tamanhoMargemSuperior: 1.0f,
            modoImpressao: default(NfceModoImpressao),
            documentoCancelado: documentoCancelado,
            layout: (NfceLayoutQrCode)layoutQrCode,
            versaoQrCode: NFe.Utils.VersaoQrCode.QrCodeVersao1);

            // The report is created after the configuration because it takes it as input. The QR
            // code URL, key URL, naming pattern and service modality are all empty strings.
            _danfe = new DanfeFrNfce(proc, _config, urlQrCode: "", urlChave: "", padraoNomenclaturaDocumento: "", tipoModalidadetemServico: "");
        }

        /// <summary>
        /// Fixed-settings variant: both detail enums get the same named member, margins are 2.5
        /// instead of 1.0, and the QR layout is the enum default rather than a caller value.
        /// </summary>
        public ImpressorNfce(nfeProc proc, byte[] logoMarca, bool documentoCancelado)
        {

            _config = new ConfiguracaoDanfeNfce(
            NfceDetalheVendaNormal.DetalharSomenteOITENSComCampoNnegritoENNOSubItensEmNegritoSemNumeroContinuado,
            NfceDetalheVendaContigencia.DetalharSomenteOITENSComCampoNnegritoENNOSubItensEmNegritoSemNumeroContinuado,
            logoMarca: logoMarca,
            exibirResumoCanhoto: true,
            tamanhoMargemEsquerda: 2.5f,
            tamanhoMargemSuperior: 2.5f,
            modoImpressao: default(NfceModoImpressao),
            documentoCancelado: documentoCancelado,
            layout: default(NfceLayoutQrCode),
            versaoQrCode: NFe.Utils.VersaoQrCode.QrCodeVersao1);

            _danfe = new DanfeFrNfce(proc, _config, urlQrCode: "", urlChave: "", padraoNomenclaturaDocumento: "", tipoModalidadetemServico: "");
        }

        /// <summary>
        /// Exporta o documento em formato PDF
        /// </summary>
        /// <param name="arquivo"></param>
        public void ExportarPdf(string arquivo)
        {
            this._danfe.ExportarPdf(arquivo);
        }

        /// <summary>
        /// Imprime o documento
        /// </summary>
        /// <param name="exibirDialogo">Exibir a janela de configuração da impressora</param>
        /// <param name="impressora">Impressora correspondente</param>
        public void Imprimir(bool exibirDialogo = true, string impressora = "")
        {
            // Because exibirDialogo defaults to true, a caller that omits it gets the printer
            // dialog. An empty printer name is passed through as is.
            this._danfe.Imprimir(exibirDialogo, impressora);
        }

        /// <summary>
        /// Visualiza o documento
        /// </summary>
        /// <param name="modal">Visualizar aberto</param>
        public void Visualizar(bool modal = true) => this._danfe.Visualizar(modal);
    }
}
