/*
 * Loads the TermoLgpd record kept in termoLgpd.json, returning the first stored entry, or null
 * when the list holds none.
 */
namespace MeuVirtualMonitor.Infrastructure.Data
{
    using System.Linq;

    using MeuVirtualMonitor.Domain.Entities;
    using MeuVirtualMonitor.Domain.Interfaces.Repositories;

    public class TermoLgpdRepository : BaseRepository<TermoLgpd>, ITermoLgpdRepository
    {
        public TermoLgpdRepository() : base("termoLgpd.json")
        {
        }

        public TermoLgpd Carregar()
        {
            return GetListAll().FirstOrDefault();
        }
    }
}
