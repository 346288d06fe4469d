/*
 * Converts a parameters object that is expected to hold an XML string into the sale print model. A
 * non-string argument is passed on as null.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public static class SatImprimirDanfeInModelExtensions
    {
        public static SatImprimirDanfeInModel GetSatImprimirDanfeInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<SatImprimirDanfeInModel>();
        }
    }
}
