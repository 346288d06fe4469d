/*
 * Cancellation print request read from an imprimirDanfeCancelamento XML root, reusing the
 * cancellation data model.
 */
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    [XmlRoot("imprimirDanfeCancelamento")]
    public class SatImprimirDanfeCancelamentoInModel : SatEnviarDadosCancelamentoInModel
    {
    }
}
