namespace MeuVirtualMonitor.Domain.Models
{
    public class SalvarTermoLgpdModel
    {
        public string Impressora { get; set; }
        public bool IsImprimirLogotipo { get; set; }
    }
}
