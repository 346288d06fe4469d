namespace MeuVirtualMonitor.Domain.Models
{
    public class SystemPrinter
    {
        public string Name { get; set; }
        public string Port { get; set; }
    }
}
