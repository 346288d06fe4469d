using MeuVirtualMonitor.Domain.Dtos;
using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Interfaces.Services.Nfce
{
    public interface INfceConfigAppService
    {
        NfceConfig BuscarConfigPadrao();
        void AdicionarNfceConfig(AdicionarNfceConfigDto.Envio dto);
    }
}
