using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Interfaces.Repositories
{
    public interface ITermoLgpdRepository : IRepository<TermoLgpd>
    {
        TermoLgpd Carregar();
    }
}
