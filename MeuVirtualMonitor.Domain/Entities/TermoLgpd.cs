namespace MeuVirtualMonitor.Domain.Entities
{
    public class TermoLgpd : Entity
    {
        public string Impressora { get; set; }
        public bool IsImprimirLogotipo { get; set; }
    }
}
