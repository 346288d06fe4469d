/*
 * Describes a cancellation request read from XML rooted at enviarDadosCancelamento. On top of the
 * base company and configuration fields, it carries the batch id, sync indicator, event sequence,
 * access key, protocol and reason, all of them optional. The extension method turns a loosely
 * typed parameter into this model by treating it as XML text.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    [XmlRoot("enviarDadosCancelamento")]
    public class DfeEnviarDadosCancelamentoInModel : DfeBaseInModel
    {        
        /// <summary>
        /// Obtém ou define identificador do lote
        /// </summary>
        [XmlElement("idLote", IsNullable = true)]
        public int? IdLote { get; set; }

        /// <summary>
        /// 0=Assícrono;1=Síncrono
        /// </summary>
        [XmlElement("indicadorSincronizacao", IsNullable = true)]
        public int? IndicadorSincronizacao { get; set; }

        /// <summary>
        /// Obtém ou define sequenciaEvento
        /// </summary>
        [XmlElement("sequenciaEvento", IsNullable = true)]
        public int? SequenciaEvento { get; set; }             

        /// <summary>
        /// Obtém ou define chave de acesso da venda associada a NF-e a ser cancelada;
        /// </summary>
        [XmlElement("chaveAcesso", IsNullable = true)]
        public string ChaveAcesso { get; set; }

        /// <summary>
        /// Obtém ou define nprotocolo
        /// </summary>
        [XmlElement("protocolo", IsNullable = true)]
        public string Protocolo { get; set; }

        /// <summary>
        /// Obtém ou define Motivo do cancelamento
        /// </summary>
        [XmlElement("motivo", IsNullable = true)]
        public string Motivo { get; set; }
    }

    public static class DfeEnviarDadosCancelamentoInModelExtensions
    {
        public static DfeEnviarDadosCancelamentoInModel GetDfeEnviarDadosCancelamentoInModel(this object parametros)
        {
            // The as cast gives null for any argument that is not a string, and that null is what
            // gets passed on for conversion.
            var input = parametros as string;
            return input.GetInstanceComRootXml<DfeEnviarDadosCancelamentoInModel>();
        }
    }
}
