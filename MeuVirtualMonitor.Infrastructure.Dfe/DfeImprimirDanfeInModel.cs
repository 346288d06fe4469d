/*
 * Request to print an invoice, rooted at imprimirDanfe. It reuses every sale-request field, and
 * its extension reads a string parameter into the model.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    [XmlRoot("imprimirDanfe")]
    public class DfeImprimirDanfeInModel : DfeEnviarDadosVendaInModel
    {
    }

    public static class DfeImprimirDanfeInModelExtensions
    {
        public static DfeImprimirDanfeInModel GetDfeImprimirDanfeInModel(this object parametros)
        {
            var input = parametros as string;
            return input.GetInstanceComRootXml<DfeImprimirDanfeInModel>();
        }
    }
}
