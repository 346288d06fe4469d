/*
 * Reads the NFC-e configuration from nfceconfig.json, taking the first stored entry as the default
 * and returning null when no entry exists.
 */
namespace MeuVirtualMonitor.Infrastructure.Data
{
    using System.Linq;

    using MeuVirtualMonitor.Domain.Entities;
    using MeuVirtualMonitor.Domain.Interfaces;

    public class NfceRepository : BaseRepository<NfceConfig>, INfceRepository
    {
        public NfceRepository() : base("nfceconfig.json")
        {
        }

        public NfceConfig BuscarConfigPadrao()
        {
            return GetListAll().FirstOrDefault();
        }
    }
}
