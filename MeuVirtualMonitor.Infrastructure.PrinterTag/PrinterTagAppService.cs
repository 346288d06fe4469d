namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System.Linq;
    using System.Xml.Serialization;
    using MeuFrameWork.CrossCutting;
    using MeuVirtualMonitor.Domain.Extensions;
    using MeuVirtualMonitor.Domain.Models;
    using MeuVirtualMonitor.Domain.Services;

    /// <summary>
    /// Requisição de impressão de etiqueta
    /// </summary>
    [XmlRoot("imprimirConteudo")]
    public class PrinterTagImprimirConteudoInModel
    {
        [XmlElement("impressora", IsNullable = true)]
        public BasePrinterInModel Impressora { get; set; }

        [XmlElement("linguagem")]
        public LanguageType Linguagem { get; set; }

        [XmlElement("tipoEnvio")]
        public SendPrintType TipoEnvio { get; set; }

        [XmlElement("barCode", typeof(BarCodeModel))]
        [XmlElement("image", typeof(ImageModel))]
        [XmlElement("lineVertical", typeof(LineVerticalModel))]
        [XmlElement("lineHorizontal", typeof(LineHorizontalModel))]
        [XmlElement("retangle", typeof(RetangleModel))]
        [XmlElement("text", typeof(TextModel))]
        [XmlElement("textFont", typeof(TextFontModel))]
        public ContentModel[] Conteudos { get; set; }
    }

    public static class PrinterTagImprimirConteudoInModelExtensions
    {
        public static PrinterTagImprimirConteudoInModel GetPrinterTagImprimirConteudoInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<PrinterTagImprimirConteudoInModel>();
        }
    }

    /// <summary>
    /// Impressão de etiquetas: linguagem A ou B pelos drivers da impressora, ou o texto dos
    /// conteudos enviado sem tratamento (Content)
    /// </summary>
    public class PrinterTagAppService : IPrinterTagAppService
    {
        private readonly IIntegrationAppService _integrationAppService;

        public PrinterTagAppService(IIntegrationAppService integrationAppService)
        {
            _integrationAppService = integrationAppService;
        }

        public object ImprimirConteudo(object parametros)
        {
            var model = parametros.GetPrinterTagImprimirConteudoInModel();
            var conteudos = model.Conteudos ?? new ContentModel[0];
            _integrationAppService.SetarStatus(model.Impressora, StatusPrintingType.Started);

            object status;
            if (model.Linguagem == LanguageType.Content)
            {
                var texto = conteudos.OfType<TextModel>().Select(conteudo => conteudo.Data.UnifaceDecode()).ToArray();
                status = new SendPrintRaw(model.TipoEnvio).SendPrint(model.Impressora.GetPrinterDestino(model.TipoEnvio), model.Impressora?.Porta, texto);
            }
            else
            {
                IPrintContent printContent = model.Linguagem == LanguageType.LanguageB ? (IPrintContent)new PrintLanguageB() : new PrintLanguageA();
                printContent.SetPrintName(model.Impressora.GetPrinterName());
                printContent.SetPrintPort(model.Impressora?.Porta);
                printContent.SetContents(conteudos);
                status = printContent.PrintContents();
            }

            _integrationAppService.SetarStatus(model.Impressora, StatusPrintingType.Finished);
            return status.ToString();
        }
    }
}
