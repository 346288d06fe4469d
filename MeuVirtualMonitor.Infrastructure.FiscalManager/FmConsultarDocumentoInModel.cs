/*
 * Defines the consultarDocumento request, which adds no fields to the shared base, and an
 * extension that builds it from an XML string.
 */
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    [XmlRoot("consultarDocumento")]
    public class FmConsultarDocumentoInModel : FmBaseInModel
    {

    }

    public static class FmConsultarDocumentoInModelExtensions
    {
        public static FmConsultarDocumentoInModel GetFmConsultarDocumentoInModel(this object parametros)
        {
            // The as cast yields null instead of throwing when the parameter is not a string.
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<FmConsultarDocumentoInModel>();
        }
    }
}
