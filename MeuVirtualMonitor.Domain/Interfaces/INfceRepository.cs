using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Interfaces
{
    public interface INfceRepository : IRepository<NfceConfig>
    {
        NfceConfig BuscarConfigPadrao();
    }
}
