using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Services;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.AppService.Services
{
	[XmlRoot("exeComando")]
	public class PromptExeComandoInModel
	{
		[XmlElement("comando")]
		public string Comando { get; set; }

		[XmlElement("argumento")]
		public string[] Argumentos { get; set; }

		[XmlElement("isAguardarFim", IsNullable = true)]
		public bool? IsAguardarFim { get; set; }
	}

	public static class PromptExeComandoInModelExtensions
	{
		public static PromptExeComandoInModel GetPromptExeComandoInModel(this object parametros)
		{
			var xml = parametros as string;
			return xml.GetInstanceComRootXml<PromptExeComandoInModel>();
		}
	}

	public class PromptAppService : IPromptAppService
	{
		const string _mensagemInformeComando = "Informe o comando";

		public object ExeComando(object parametros)
		{
			var model = parametros.GetPromptExeComandoInModel();
			var resultado = ExecuteProcessExtensions.Execute(model.Comando.Validar(_mensagemInformeComando), model.Argumentos, isWaitExit: model.IsAguardarFim ?? false);
			return resultado.ToString();
		}
	}
}
