namespace MeuVirtualMonitor.Domain.Entities
{
    public class Impressora : Entity
    {
        public int Fila { get; set; }
        public string Nome { get; set; }
        public string Compartilhamento { get; set; }
        public string Descricao { get; set; }
        public string Porta { get; set; }
    }
}
