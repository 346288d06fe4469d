namespace MeuVirtualMonitor.Domain.Services
{
    public interface IBrowserAppService : IAppService
    {
        object AbrirLocal(object parametros);
    }
}
