/*
 * Request model for sending a sale. dadosVenda holds the sale XML, and the extension builds the
 * model from an XML string rooted at enviarDadosVenda.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    [XmlRoot("enviarDadosVenda")]
    public class SatEnviarDadosVendaInModel : SatBaseInModel
    {
        #region Public Properties   
        [XmlElement("dadosVenda")]
        public string DadosVenda { get; set; }

        /// <summary>
        /// A missing or false value means DadosVenda is plain XML; true makes GetDadosVenda
        /// Base64-decode it first.
        /// </summary>
        [XmlElement("isBase64", IsNullable = true)]
        public bool? IsBase64 { get; set; }
        #endregion Public Properties
    }

    public static class SatEnviarDadosVendaInModelExtensions
    {
        public static SatEnviarDadosVendaInModel GetSatEnviarDadosVendaInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<SatEnviarDadosVendaInModel>();
        }
    }
}
