/*
 * Serves printer records kept in printers.json, handing back the whole stored set as a new list
 * built from the base repository's in-memory queryable.
 */
using System.Collections.Generic;
using System.Linq;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Interfaces;

namespace MeuVirtualMonitor.Infrastructure.Data
{
    public class ImpressoraRepository : BaseRepository<Impressora>, IImpressoraRepository
    {
        public ImpressoraRepository() : base("printers.json") 
        {
        }

        public List<Impressora> GetImpressoras()
        {
            return GetListAll().ToList();
        }
    }
}
