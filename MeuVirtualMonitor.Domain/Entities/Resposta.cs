using System.Xml.Serialization;
using MeuVirtualMonitor.Domain.Interfaces;

namespace MeuVirtualMonitor.Domain.Entities
{
    [XmlRoot("resposta")]
    public class Resposta : IResposta
    {
        [XmlElement("tipo")] public string Tipo { get; set; }
        [XmlElement("acao")] public string Acao { get; set; }
        [XmlElement("tipoMensagem")] public string TipoMensagem { get; set; }
        [XmlElement("mensagem")] public string Mensagem { get; set; }
        [XmlElement("retorno")] public string Retorno { get; set; }
        [XmlElement("tempo")] public string Tempo { get; set; }
    }
}
