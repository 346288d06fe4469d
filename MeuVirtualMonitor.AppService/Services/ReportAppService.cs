using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Models;
using MeuVirtualMonitor.Domain.Services;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.AppService.Services
{
	[XmlRoot("imprimirReport")]
	public class ReportImprimirReportInModel
	{
		[XmlElement("impressora", IsNullable = true)]
		public BasePrinterInModel Impressora { get; set; }

		[XmlElement("conteudo", IsNullable = true)]
		public string Conteudo { get; set; }
	}

	public static class ReportImprimirReportInModelExtensions
	{
		public static ReportImprimirReportInModel GetReportImprimirReportInModel(this object parametros)
		{
			var xml = parametros as string;
			return xml.GetInstanceComRootXml<ReportImprimirReportInModel>();
		}
	}

	public class ReportAppService : IReportAppService
	{
		const string _mensagemInformeConteudo = "Informe o conteudo ou o arquivo do relatorio";
		const string _mensagemImpressaoSucesso = "impressao efetuada com sucesso";

		public object ImprimirReport(object parametros)
		{
			var model = parametros.GetReportImprimirReportInModel();
			var texto = model.Conteudo ?? File.ReadAllText((model.Impressora?.Arquivo).Validar(_mensagemInformeConteudo));
			using (var fonte = new Font(FontFamily.GenericMonospace, 9))
				ImpressaoTexto.Imprimir(model.Impressora.GetPrinterName(), texto, fonte);
			return _mensagemImpressaoSucesso;
		}
	}

	/// <summary>
	/// Imprime um texto, linha a linha, na fonte informada, em quantas paginas forem precisas
	/// </summary>
	internal static class ImpressaoTexto
	{
		public static void Imprimir(string impressora, string texto, Font fonte)
		{
			var linhas = new Queue<string>(texto.Replace("\r\n", "\n").Split('\n'));
			using (var documento = new PrintDocument())
			{
				documento.PrinterSettings.PrinterName = impressora;
				documento.PrintPage += (sender, e) =>
				{
					// Mede e desenha em pontos, unidade que Windows e Mono respeitam na pagina; as margens vem em centesimos de polegada
					e.Graphics.PageUnit = GraphicsUnit.Point;
					var margem = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
					var altura = fonte.GetHeight(e.Graphics);
					for (var y = margem.Top; linhas.Count > 0 && y + altura <= margem.Bottom; y += altura)
						e.Graphics.DrawString(linhas.Dequeue(), fonte, Brushes.Black, margem.Left, y);
					e.HasMorePages = linhas.Count > 0;
				};
				documento.Print();
			}
		}
	}
}
