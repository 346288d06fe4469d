using MeuVirtualMonitor.Domain.Interfaces;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Extensions
{
    public static class RequisicaoExtensions
    {
        private const string _mensagemLayoutOuCaracterEspecial = "Verificar layout ou caracter especial no conteudo da requisicao";

        public static IRequisicao GetRequisicao(this string arquivo)
        {
            var requisicao = arquivo.GetInstanceFromFile<Requisicao>(deleteFile: true);
            if (requisicao == null)
                throw new System.Exception(_mensagemLayoutOuCaracterEspecial);

            return requisicao;
        }
    }
}
