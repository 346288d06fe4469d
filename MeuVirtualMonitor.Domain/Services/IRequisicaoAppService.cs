using MeuVirtualMonitor.Domain.Interfaces;

namespace MeuVirtualMonitor.Domain.Services
{
    public interface IRequisicaoAppService
    {
        object Executar(IRequisicao requisicao);
    }
}
