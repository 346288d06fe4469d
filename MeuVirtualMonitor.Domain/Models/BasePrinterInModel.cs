using System.Xml.Serialization;

namespace MeuVirtualMonitor.Domain.Models
{
    public class BasePrinterInModel
    {
        [XmlElement("impressaoTipo", IsNullable = true)]
        public string ImpressaoTipo { get; set; }

        [XmlElement("impressora", IsNullable = true)]
        public string Impressora { get; set; }

        [XmlElement("nome", IsNullable = true)]
        public string Nome { get; set; }

        [XmlElement("compartilhamento", IsNullable = true)]
        public string Compartilhamento { get; set; }

        [XmlElement("porta", IsNullable = true)]
        public string Porta { get; set; }

        [XmlElement("fila", IsNullable = true)]
        public int? Fila { get; set; }

        [XmlElement("arquivo", IsNullable = true)]
        public string Arquivo { get; set; }

        [XmlElement("email", IsNullable = true)]
        public string Email { get; set; }

        [XmlElement("integracao", IsNullable = true)]
        public string Integracao { get; set; }
    }
}
