namespace MeuVirtualMonitor.Domain.Interfaces
{
    public interface IRequisicao
    {
        string Tipo { get; set; }
        string Acao { get; set; }
        string Parametros { get; set; }
        string ArquivoResposta { get; set; }
    }
}
