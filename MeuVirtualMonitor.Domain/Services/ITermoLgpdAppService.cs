using MeuVirtualMonitor.Domain.Models;

namespace MeuVirtualMonitor.Domain.Services
{
    public interface ITermoLgpdAppService
    {
        CarregarTermoLgpdRetornoModel Carregar();
        void Salvar(SalvarTermoLgpdModel model);
    }
}
