using System.Xml.Serialization;

namespace MeuVirtualMonitor.Domain.Models
{
    public class BaseDfeInModel
    {
        // Base Config
        [XmlElement("tipoAmbiente")] public int? TipoAmbiente { get; set; }
        [XmlElement("tipoEmissao")] public int? TipoEmissao { get; set; }
        [XmlElement("imagemLogotipo", IsNullable = true)] public string ImagemLogotipo { get; set; }
        [XmlElement("modeloDocumento")] public int ModeloDocumento { get; set; } // 65 Nfce - 55 Nfe
        [XmlElement("idCSC", IsNullable = true)] public string IdCSC { get; set; }
        [XmlElement("CSC", IsNullable = true)] public string CSC { get; set; }
        [XmlElement("versaoServico", IsNullable = true)] public string VersaoServico { get; set; }

        [XmlElement("arquivoCertificado", IsNullable = true)]
        public string ArquivoCertificado { get; set; }

        [XmlElement("senhaCertificado", IsNullable = true)]
        public string SenhaCertificado { get; set; }

        [XmlElement("protocoloDeSeguranca", IsNullable = true)]
        public string ProtocoloDeSeguranca { get; set; }

        [XmlElement("utilizaCertificadoPorSerial", IsNullable = true)]
        public bool? UtilizaCertificadoPorSerial { get; set; }

        [XmlElement("indicadorSincronizacao", IsNullable = true)]
        public int? IndicadorSincronizacao { get; set; }
    }
}
