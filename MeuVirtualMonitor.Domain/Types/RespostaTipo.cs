namespace MeuVirtualMonitor.Domain.Types
{
    public enum RespostaTipo
    {
        Executado,
        Erro,
    }
}
