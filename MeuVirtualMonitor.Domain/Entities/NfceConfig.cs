namespace MeuVirtualMonitor.Domain.Entities
{
    public class NfceConfig : Entity
    {
        public string DetalheVendaNormal { get; set; }
        public string LayoutQrCode { get; set; }
    }
}
