namespace MeuVirtualMonitor.Domain.Services
{
    public interface IPrinterTagAppService : IAppService
    {
        object ImprimirConteudo(object parametros);
    }
}
