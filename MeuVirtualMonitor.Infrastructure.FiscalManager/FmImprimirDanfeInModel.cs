/*
 * Defines the imprimirDanfe request, reusing all the sale fields, payload and isBase64, under its
 * own XML root. An extension builds it from XML text.
 */
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    [XmlRoot("imprimirDanfe")]
    public class FmImprimirDanfeInModel: FmEnviarDadosVendaInModel
    {
        
    }

    public static class FmImprimirDanfeInModelExtensions
    {
        public static FmImprimirDanfeInModel GetFmImprimirDanfeInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<FmImprimirDanfeInModel>();
        }
    }
}
