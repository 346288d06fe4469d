/*
 * Sale print request read from an imprimirDanfe XML root, reusing the sale data model.
 */
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    [XmlRoot("imprimirDanfe")]
    public class SatImprimirDanfeInModel : SatEnviarDadosVendaInModel
    {
    }
}
