namespace MeuVirtualMonitor.Domain.Services
{
    public interface IDfeAppService : IAppService
    {
        object ConsultarStatusOperacional(object parametros);
        object EnviarDadosVenda(object parametros);
        object EnviarDadosCancelamento(object parametros);
        object InutilizarDocumento(object parametros);
        object ConsultarDocumento(object parametros);
        object ImprimirDanfe(object parametros);
        object ImprimirDanfeCancelamento(object parametros);
    }
}
