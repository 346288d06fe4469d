/*
 * Document-query request rooted at consultarDocumento that adds only the access key to the base
 * fields. Its extension converts a string parameter into the model.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// DfeConsultarDocumentoInModel
    /// </summary>
    [XmlRoot("consultarDocumento")]
    public class DfeConsultarDocumentoInModel : DfeBaseInModel
    {
        /// <summary>
        /// Obtém ou define chave de acesso
        /// </summary>
        [XmlElement("chaveAcesso")]
        public string ChaveAcesso { get; set; }
    }

    public static class DfeConsultarDocumentoInModelExtensions
    {
        public static DfeConsultarDocumentoInModel GetDfeConsultarDocumentoInModel(this object parametros)
        {
            var input = parametros as string;
            // No key check happens during this conversion; ValidarChaveAcesso or
            // DfeChaveAcesso.New can be applied afterwards.
            return input.GetInstanceComRootXml<DfeConsultarDocumentoInModel>();
        }
    }
}
