using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Domain.Types;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Domain.Extensions
{
    public static class RespostaExtensions
    {
        public static string GetResposta(this RespostaTipo tipoMensagem, string mensagem = null, string retorno = null, string tempo = null, IRequisicao requisicao = null)
        {
            var resposta = new Resposta
            {
                Tipo = requisicao?.Tipo,
                Acao = requisicao?.Acao,
                TipoMensagem = tipoMensagem.ToString().ToLower(),
                Mensagem = mensagem,
                Retorno = retorno,
                Tempo = tempo,
            };

            return resposta.GetXml();
        }
    }
}
