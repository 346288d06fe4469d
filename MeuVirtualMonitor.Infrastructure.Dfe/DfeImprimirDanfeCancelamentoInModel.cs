/*
 * Request to print a cancelled invoice, rooted at imprimirDanfeCancelamento. It inherits the sale
 * fields, so the invoice text arrives in DadosVenda, and its extension reads a string parameter
 * into the model.
 */
using MeuFrameWork.CrossCutting;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    [XmlRoot("imprimirDanfeCancelamento")]
    public class DfeImprimirDanfeCancelamentoInModel : DfeEnviarDadosVendaInModel
    {
    }


    public static class DfeImprimirDanfeCancelamentoInModelExtensions
    {
        public static DfeImprimirDanfeCancelamentoInModel GetDfeImprimirDanfeCancelamentoInModel(this object parametros)
        {
            var input = parametros as string;
            return input.GetInstanceComRootXml<DfeImprimirDanfeCancelamentoInModel>();
        }
    }
}
