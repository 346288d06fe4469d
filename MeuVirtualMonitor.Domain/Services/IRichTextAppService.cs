namespace MeuVirtualMonitor.Domain.Services
{
    public interface IRichTextAppService : IAppService
    {
        object ImprimirRichText(object parametros);
    }
}
