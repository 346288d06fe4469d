namespace MeuVirtualMonitor.Domain.Services
{
    public interface ISatAppService : IAppService
    {
        object SetarIntegracao(string integracao);
        object ConsultarStatusOperacional(object parametros);
        object EnviarDadosVenda(object parametros);
        object CancelarUltimaVenda(object parametros);
        object ImprimirDanfe(object parametros);
        object ImprimirDanfeCancelamento(object parametros);
    }
}
