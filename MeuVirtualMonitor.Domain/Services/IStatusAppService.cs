namespace MeuVirtualMonitor.Domain.Services
{
    public interface IStatusAppService
    {
        void StartOrUpdate();
        void Stop();
    }
}
