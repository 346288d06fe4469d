namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System.Xml.Serialization;
    using MeuFrameWork.CrossCutting;
    using MeuVirtualMonitor.Domain.Extensions;
    using MeuVirtualMonitor.Domain.Models;
    using MeuVirtualMonitor.Domain.Services;

    /// <summary>
    /// Requisição de impressão direta do conteudo
    /// </summary>
    [XmlRoot("imprimirConteudo")]
    public class PrinterImprimirConteudoInModel
    {
        [XmlElement("impressora", IsNullable = true)]
        public BasePrinterInModel Impressora { get; set; }

        [XmlElement("tipoEnvio")]
        public SendPrintType TipoEnvio { get; set; }

        [XmlElement("conteudo")]
        public string Conteudo { get; set; }
    }

    public static class PrinterImprimirConteudoInModelExtensions
    {
        public static PrinterImprimirConteudoInModel GetPrinterImprimirConteudoInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<PrinterImprimirConteudoInModel>();
        }

        /// <summary>
        /// O compartilhamento da impressora para Copy, o nome para os demais
        /// </summary>
        public static string GetPrinterDestino(this BasePrinterInModel impressora, SendPrintType tipoEnvio) =>
            tipoEnvio == SendPrintType.Copy ? impressora.GetPrinterShare() : impressora.GetPrinterName();

        /// <summary>
        /// Registra o status da impressão na integração informada pela impressora
        /// </summary>
        public static void SetarStatus(this IIntegrationAppService integrationAppService, BasePrinterInModel impressora, StatusPrintingType status)
        {
            if (string.IsNullOrWhiteSpace(impressora?.Integracao))
                return;
            if (status == StatusPrintingType.Started)
                integrationAppService.SetCodeAndStatus(impressora.Integracao, status.ToString());
            else
                integrationAppService.SetStatus(status.ToString());
        }
    }

    /// <summary>
    /// Impressão direta: o conteudo, com os caracteres de controle decodificados, enviado sem
    /// tratamento à impressora
    /// </summary>
    public class PrinterAppService : IPrinterAppService
    {
        private readonly IIntegrationAppService _integrationAppService;

        public PrinterAppService(IIntegrationAppService integrationAppService)
        {
            _integrationAppService = integrationAppService;
        }

        public object ImprimirConteudo(object parametros)
        {
            var model = parametros.GetPrinterImprimirConteudoInModel();
            _integrationAppService.SetarStatus(model.Impressora, StatusPrintingType.Started);
            var status = new SendPrintRaw(model.TipoEnvio).SendPrint(model.Impressora.GetPrinterDestino(model.TipoEnvio), model.Impressora?.Porta, new object[] { model.Conteudo.UnifaceDecode() });
            _integrationAppService.SetarStatus(model.Impressora, StatusPrintingType.Finished);
            return status.ToString();
        }
    }
}
