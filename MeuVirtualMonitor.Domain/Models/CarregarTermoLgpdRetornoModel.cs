namespace MeuVirtualMonitor.Domain.Models
{
    public class CarregarTermoLgpdRetornoModel
    {
        public string Impressora { get; set; }
        public bool IsImprimirLogotipo { get; set; }
    }
}
