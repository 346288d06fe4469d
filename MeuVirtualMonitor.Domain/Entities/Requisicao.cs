using System.Xml.Serialization;
using MeuVirtualMonitor.Domain.Interfaces;

namespace MeuVirtualMonitor.Domain.Entities
{
    [XmlRoot("requisicao")]
    public class Requisicao : IRequisicao
    {
        [XmlElement("tipo")] public string Tipo { get; set; }
        [XmlElement("acao")] public string Acao { get; set; }
        [XmlElement("parametros")] public string Parametros { get; set; }
        [XmlElement("arquivoResposta")] public string ArquivoResposta { get; set; }
    }
}
