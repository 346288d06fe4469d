/*
 * Service-status request that adds no fields to the base, only the consultarStatusOperacional root
 * name. Its extension reads a string parameter into the model.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    [XmlRoot("consultarStatusOperacional")]
    public class DfeConsultarStatusOperacionalInModel : DfeBaseInModel
    {
    }

    public static class DfeConsultarStatusOperacionalInModelExtensions
    {
        public static DfeConsultarStatusOperacionalInModel GetDfeConsultarStatusOperacionalInModel(this object parametros)
        {
            // A non-string parameter becomes null before conversion.
            var input = parametros as string;
            return input.GetInstanceComRootXml<DfeConsultarStatusOperacionalInModel>();
        }
    }
}
