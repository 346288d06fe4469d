namespace MeuVirtualMonitor.Domain.Services
{
    public interface IReportAppService : IAppService
    {
        object ImprimirReport(object parametros);
    }
}
