/*
 * Defines the consultarStatusOperacional request, which carries only the shared base fields, and
 * an extension that builds it from an XML string.
 */
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    [XmlRoot("consultarStatusOperacional")]
    public class FmConsultarStatusOperacionalInModel : FmBaseInModel
    {

    }

    public static class FmConsultarStatusOperacionalInModelExtensions
    {
        public static FmConsultarStatusOperacionalInModel GetFmConsultarStatusOperacionalInModel(this object parametros)
        {
            // A non-string parameter becomes null here rather than raising a cast error.
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<FmConsultarStatusOperacionalInModel>();
        }
    }
}
