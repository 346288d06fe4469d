namespace MeuVirtualMonitor.Domain.Interfaces
{
    public interface IResposta
    {
        string Tipo { get; set; }
        string Acao { get; set; }
        string TipoMensagem { get; set; }
        string Mensagem { get; set; }
        string Retorno { get; set; }
        string Tempo { get; set; }
    }
}
