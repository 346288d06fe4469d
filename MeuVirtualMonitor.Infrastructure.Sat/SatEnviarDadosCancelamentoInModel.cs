/*
 * Request model for cancelling the last sale. dadosCancelamento holds the cancellation XML, and
 * the extension builds the model from an XML string rooted at enviarDadosCancelamento.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    [XmlRoot("enviarDadosCancelamento")]
    public class SatEnviarDadosCancelamentoInModel : SatBaseInModel
    {
        #region Public Properties   
        [XmlElement("dadosCancelamento")]
        public string DadosCancelamento { get; set; }

        /// <summary>
        /// A missing or false value means DadosCancelamento is plain XML; true makes
        /// GetDadosCancelamento Base64-decode it first.
        /// </summary>
        [XmlElement("isBase64", IsNullable = true)]
        public bool? IsBase64 { get; set; }
        #endregion Public Properties
    }

    public static class SatEnviarDadosCancelamentoInModelExtensions
    {
        public static SatEnviarDadosCancelamentoInModel GetSatEnviarDadosCancelamentoInModel(this object parametros)
        {            
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<SatEnviarDadosCancelamentoInModel>();
        }
    }
}
