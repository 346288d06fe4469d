/*
 * Request model for the status query, with an extension that deserialises it from XML rooted at
 * consultarStatusOperacional.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    [XmlRoot("consultarStatusOperacional")]
    public class SatConsultarStatusOperacionalInModel : SatBaseInModel
    {
    }

    public static class SatConsultarStatusOperacionalInModelExtensions
    {
        public static SatConsultarStatusOperacionalInModel GetSatConsultarStatusOperacionalInModel(this object parametros)
        {
            // A non-string argument becomes null here before it reaches GetInstanceComRootXml.
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<SatConsultarStatusOperacionalInModel>();            
        }
    }
}
