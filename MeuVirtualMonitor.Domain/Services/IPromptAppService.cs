namespace MeuVirtualMonitor.Domain.Services
{
    public interface IPromptAppService : IAppService
    {
        object ExeComando(object parametros);
    }
}
