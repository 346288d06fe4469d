/*
 * Defines the imprimirDanfeCancelamento request, reusing all the cancellation fields under its own
 * XML root. An extension parses it from an XML string.
 */
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    [XmlRoot("imprimirDanfeCancelamento")]
    public class FmImprimirDanfeCancelamentoInModel: FmEnviarDadosCancelamentoInModel
    {
        
    }

    public static class FmImprimirDanfeCancelamentoInModelExtensions
    {
        public static FmImprimirDanfeCancelamentoInModel GetFmImprimirDanfeCancelamentoInModel(this object parametros)
        {
            // The root must be imprimirDanfeCancelamento; an XML document rooted at
            // enviarDadosCancelamento does not match this type.
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<FmImprimirDanfeCancelamentoInModel>();
        }
    }
}
