namespace MeuVirtualMonitor.Domain.Dtos
{
    public class AdicionarNfceConfigDto
    {
        public class Envio
        {
            public string DetalheVendaNormal { get; set; }
            public string LayoutQrCode { get; set; }
        }
    }
}
