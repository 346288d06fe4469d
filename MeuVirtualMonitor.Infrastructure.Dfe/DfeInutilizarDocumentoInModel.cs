/*
 * Number-voiding request rooted at inutilizarDocumento: year, series, document model and document
 * number as integers, plus the reason, on top of the base fields.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// DfeInutilizarDocumentoInModel
    /// </summary>
    [XmlRoot("inutilizarDocumento")]
    public class DfeInutilizarDocumentoInModel : DfeBaseInModel
    {
        /// <summary>
        /// Obtém ou define  ano
        /// </summary>
        [XmlElement("ano")]
        public int Ano { get; set; }

        /// <summary>
        /// Obtém ou define série
        /// </summary>
        [XmlElement("serie")]
        public int Serie { get; set; }

        /// <summary>
        /// Obtém ou define modelo do documento
        /// </summary>
        [XmlElement("modeloDocumento")]
        public int ModeloDocumento { get; set; }

        /// <summary>
        /// Obtém ou define número do documento
        /// </summary>
        [XmlElement("numeroDocumento")]
        public int NumeroDocumento { get; set; }

        /// <summary>
        /// Obtém ou define motivo da inutilização
        /// </summary>
        [XmlElement("motivo")]
        public string Motivo { get; set; }
    }

    public static class DfeInutilizarDocumentoInModelExtensions
    {
        public static DfeInutilizarDocumentoInModel GetDfeInutilizarDocumentoInModel(this object parametros)
        {
            var input = parametros as string;
            // A non-string parameter becomes null before conversion.
            return input.GetInstanceComRootXml<DfeInutilizarDocumentoInModel>();
        }
    }
}
