namespace MeuVirtualMonitor.Domain.Services
{
    public interface IIntegrationAppService
    {
        void SetCodeAndStatus(string code, string status);
        void SetStatus(string status);
    }
}
