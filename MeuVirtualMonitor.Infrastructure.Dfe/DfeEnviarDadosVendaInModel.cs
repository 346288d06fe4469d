/*
 * Sale-submission request rooted at enviarDadosVenda. It carries the sale data as text, an
 * optional flag saying whether that text is Base64, and an optional batch id, on top of the base
 * fields. Both print request models derive from it and reuse these fields under their own roots.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// DfeEnviarDadosVendaInModel
    /// </summary>
    [XmlRoot("enviarDadosVenda")]
    public class DfeEnviarDadosVendaInModel : DfeBaseInModel
    {
        /// <summary>
        /// Obtém ou define dados de venda
        /// </summary>
        [XmlElement("dadosVenda")]
        public string DadosVenda { get; set; }

        /// <summary>
        /// Obtém ou define isBase64
        /// </summary>        
        [XmlElement("isBase64", IsNullable = true)]
        public bool? IsBase64 { get; set; }
                
        /// <summary>
        /// Obtém ou define identificador do lote
        /// </summary>
        [XmlElement("idLote", IsNullable = true)]
        public int? IdLote { get; set; }
    }

    public static class DfeEnviarDadosVendaInModelExtensions
    {
        public static DfeEnviarDadosVendaInModel GetDfeEnviarDadosVendaInModel(this object parametros)
        {
            var input = parametros as string;
            // A non-string parameter becomes null before conversion.
            return input.GetInstanceComRootXml<DfeEnviarDadosVendaInModel>();
        }
    }
}
