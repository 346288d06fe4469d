/*
 * Groups the DFe and SAT configuration blocks read from the configuracao element; either may be
 * null when its element is missing or nil.
 */
using System.Xml.Serialization;
using MeuVirtualMonitor.Domain.Models;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    public class FmConfiguracaoInModel
    {
        [XmlElement("dfe", IsNullable = true)]
        public BaseDfeInModel Dfe { get; set; }

        [XmlElement("sat", IsNullable = true)]
        public BaseSatInModel Sat { get; set; }
    }
}
