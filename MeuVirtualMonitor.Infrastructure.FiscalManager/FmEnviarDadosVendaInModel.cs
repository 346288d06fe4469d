/*
 * Defines the enviarDadosVenda request, which adds the sale payload as text and the isBase64 flag.
 * An extension builds the request from an XML string, and the DANFE print reuses these fields.
 */
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    [XmlRoot("enviarDadosVenda")]
    public class FmEnviarDadosVendaInModel: FmBaseInModel
    {
        [XmlElement("dadosVenda")]
        public string DadosVenda { get; set; }

        /// <summary>
        /// Null when the element is absent or nil, so it stays distinct from false.
        /// </summary>
        [XmlElement("isBase64", IsNullable = true)]
        public bool? IsBase64 { get; set; }
    }

    public static class FmEnviarDadosVendaInModelExtensions
    {
        public static FmEnviarDadosVendaInModel GetFmEnviarDadosVendaInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<FmEnviarDadosVendaInModel>();
        }
    }
}
