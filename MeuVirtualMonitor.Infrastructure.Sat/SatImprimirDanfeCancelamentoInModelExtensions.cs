/*
 * Converts a parameters object that is expected to hold an XML string into the cancellation print
 * model. Any non-string argument reaches GetInstanceComRootXml as null.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public static class SatImprimirDanfeCancelamentoInModelExtensions
    {
        public static SatImprimirDanfeCancelamentoInModel GetSatImprimirDanfeCancelamentoInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<SatImprimirDanfeCancelamentoInModel>();
        }
    }
}
