namespace MeuVirtualMonitor.Domain.Dtos
{
    public class AdicionarSatConfigDto
    {
        public class Envio
        {
            public string Modelo { get; set; }
            public string Porta { get; set; }
            public bool IsMostrarConfig { get; set; }
            public bool IsMostrarPreview { get; set; }
            public bool IsImprimirResumido { get; set; }
        }
    }
}
