using MeuVirtualMonitor.Domain.Services;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Domain.Types;
using System.IO;
using System.Linq;
using System.Reflection;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Domain.Extensions
{
    public static class AppServiceExtensions
    {
        private const string _mensagemAcaoNaoConfigurada = "acao da requisicao nao configurada";

        public static object Executar(this IAppService appService, IRequisicao requisicao)
        {
            var method = appService.GetType().GetMethods().Where(m => m.Name.ToLower() == requisicao.Acao.ToLower()).FirstOrDefault();
            if (method == null)
                return RespostaExtensions.GetResposta(RespostaTipo.Erro, _mensagemAcaoNaoConfigurada, requisicao: requisicao);

            if (appService is ISatAppService satAppService)
            {
                var integracao = Path.ChangeExtension(requisicao.ArquivoResposta, "").Replace(".", "");
                satAppService.SetarIntegracao(integracao);
            }

            var retorno = method.Invoke(appService, new object[] { requisicao.Parametros }) as string;

            return RespostaExtensions.GetResposta(RespostaTipo.Executado, retorno: retorno, requisicao: requisicao);
        }
    }
}
