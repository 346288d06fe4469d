using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Models;
using MeuVirtualMonitor.Domain.Services;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.AppService.Services
{
	[XmlRoot("imprimirRichText")]
	public class RichTextImprimirRichTextInModel
	{
		[XmlElement("impressora", IsNullable = true)]
		public BasePrinterInModel Impressora { get; set; }

		[XmlElement("conteudo")]
		public string Conteudo { get; set; }
	}

	public static class RichTextImprimirRichTextInModelExtensions
	{
		public static RichTextImprimirRichTextInModel GetRichTextImprimirRichTextInModel(this object parametros)
		{
			var xml = parametros as string;
			return xml.GetInstanceComRootXml<RichTextImprimirRichTextInModel>();
		}
	}

	public class RichTextAppService : IRichTextAppService
	{
		const string _mensagemImpressaoSucesso = "impressao efetuada com sucesso";

		public object ImprimirRichText(object parametros)
		{
			var model = parametros.GetRichTextImprimirRichTextInModel();
			using (var richTextBox = new RichTextBox { Rtf = model.Conteudo })
			{
				richTextBox.SelectAll();
				ImpressaoTexto.Imprimir(model.Impressora.GetPrinterName(), richTextBox.Text, richTextBox.SelectionFont ?? richTextBox.Font);
			}
			return _mensagemImpressaoSucesso;
		}
	}
}
