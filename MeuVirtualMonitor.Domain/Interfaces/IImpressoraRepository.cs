using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Interfaces
{
    public interface IImpressoraRepository : IRepository<Impressora>
    {
        System.Collections.Generic.List<Impressora> GetImpressoras();
    }
}
