using System.Xml.Serialization;

namespace MeuVirtualMonitor.Domain.Models
{
    public class BaseEmpresaInModel
    {
        [XmlElement("CNPJ", IsNullable = true)]
        public string CNPJ { get; set; }

        [XmlElement("IE", IsNullable = true)]
        public string IE { get; set; }

        [XmlElement("IM", IsNullable = true)]
        public string IM { get; set; }

        [XmlElement("razaoSocial", IsNullable = true)]
        public string RazaoSocial { get; set; }

        [XmlElement("fantasia", IsNullable = true)]
        public string Fantasia { get; set; }

        [XmlElement("cep", IsNullable = true)]
        public string Cep { get; set; }

        [XmlElement("tipoLogradouro", IsNullable = true)]
        public string TipoLogradouro { get; set; }

        [XmlElement("logradouro", IsNullable = true)]
        public string Logradouro { get; set; }

        [XmlElement("nro", IsNullable = true)]
        public string Nro { get; set; }

        [XmlElement("complemento", IsNullable = true)]
        public string Complemento { get; set; }

        [XmlElement("bairro", IsNullable = true)]
        public string Bairro { get; set; }

        [XmlElement("cMunicipio", IsNullable = true)]
        public string cMunicipio { get; set; }

        [XmlElement("xMunicipio", IsNullable = true)]
        public string xMunicipio { get; set; }

        [XmlElement("cUF", IsNullable = true)]
        public string cUF { get; set; }

        [XmlElement("xUF", IsNullable = true)]
        public string xUF { get; set; }

        [XmlElement("cPais", IsNullable = true)]
        public string cPais { get; set; }

        [XmlElement("xPais", IsNullable = true)]
        public string xPais { get; set; }

        [XmlElement("telefone", IsNullable = true)]
        public string Telefone { get; set; }

        [XmlElement("email", IsNullable = true)]
        public string Email { get; set; }

        [XmlElement("tipoRegimeTributario", IsNullable = true)]
        public string TipoRegimeTributario { get; set; } // 1 - Simples Nacional Simplificado\r\n2 - Simples Nacional por Excesso de Sublimite de Receita Bruta \r\n3 - Regime Normal
    }
}
