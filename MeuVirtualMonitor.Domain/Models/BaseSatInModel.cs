using System.Xml.Serialization;

namespace MeuVirtualMonitor.Domain.Models
{
    public class BaseSatInModel
    {
        [XmlElement("codigoAtivacao")] public string CodigoAtivacao { get; set; }

        [XmlElement("codigoAssinaturaAplicativoComercial")]
        public string CodigoAssinaturaAplicativoComercial { get; set; }

        [XmlElement("satModelo", IsNullable = true)]
        public string SatModelo { get; set; }

        [XmlElement("cnpjSoftwareHouse")] public string CnpjSoftwareHouse { get; set; }
        [XmlElement("numeroCaixa", IsNullable = true)]
        public int? NumeroCaixa { get; set; }

        [XmlElement("tipoAmbiente", IsNullable = true)]
        public int? TipoAmbiente { get; set; }

        [XmlElement("versaoDadosEnt", IsNullable = true)]
        public decimal? VersaoDadosEnt { get; set; }

        [XmlElement("chaveAcessoValidador")]
        public string ChaveAcessoValidador { get; set; }

        [XmlElement("pastaInput", IsNullable = true)]
        public string PastaInput { get; set; }

        [XmlElement("pastaOutput", IsNullable = true)]
        public string PastaOutput { get; set; }

        [XmlElement("imagemLogotipo", IsNullable = true)]
        public string ImagemLogotipo { get; set; }
    }
}
