using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Services;
using System;
using System.IO;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.AppService.Services
{
	[XmlRoot("abrirLocal")]
	public class BrowserAbrirLocalInModel
	{
		[XmlElement("arquivo", IsNullable = true)]
		public string Arquivo { get; set; }

		[XmlElement("conteudo", IsNullable = true)]
		public string Conteudo { get; set; }
	}

	public static class BrowserAbrirLocalInModelExtensions
	{
		public static BrowserAbrirLocalInModel GetBrowserAbrirLocalInModel(this object parametros)
		{
			var xml = parametros as string;
			return xml.GetInstanceComRootXml<BrowserAbrirLocalInModel>();
		}
	}

	public class BrowserAppService : IBrowserAppService
	{
		const string _mensagemInformeArquivo = "Informe o arquivo ou o conteudo html";

		public object AbrirLocal(object parametros)
		{
			var model = parametros.GetBrowserAbrirLocalInModel();
			var arquivo = model.Arquivo;
			if (string.IsNullOrWhiteSpace(arquivo))
			{
				arquivo = CaminhoPadrao.GetPathSubPasta("Html", Guid.NewGuid().ToString("N") + ".html", true);
				File.WriteAllText(arquivo, model.Conteudo.Validar(_mensagemInformeArquivo));
			}
			// On Windows the file opens with its own program; elsewhere xdg-open finds it.
			var isUnix = Environment.OSVersion.Platform == PlatformID.Unix;
			ExecuteProcessExtensions.Execute(isUnix ? "xdg-open" : arquivo, isUnix ? new[] { $"\"{arquivo}\"" } : null);
			return arquivo;
		}
	}
}
