using MeuVirtualMonitor.Domain.Models;

namespace MeuVirtualMonitor.Domain.Services
{
    public interface IPrinterAppService : IAppService
    {
        object ImprimirConteudo(object parametros);
    }
}
