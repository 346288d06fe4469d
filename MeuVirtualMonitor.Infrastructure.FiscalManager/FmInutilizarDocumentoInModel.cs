using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    /// <summary>
    /// Defines the inutilizarDocumento request, which adds nothing to the shared base fields, and
    /// an extension that parses it from an XML string.
    /// </summary>
    [XmlRoot("inutilizarDocumento")]
    public class FmInutilizarDocumentoInModel: FmBaseInModel
    {
        
    }

    public static class FmInutilizarDocumentoInModelExtensions
    {
        public static FmInutilizarDocumentoInModel GetFmInutilizarDocumentoInModel(this object parametros)
        {
            // A parameter that is not a string reaches the parser as null.
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<FmInutilizarDocumentoInModel>();
        }
    }
}
