namespace MeuVirtualMonitor.Domain.Services
{
    public interface IAppService
    {
    }
}
