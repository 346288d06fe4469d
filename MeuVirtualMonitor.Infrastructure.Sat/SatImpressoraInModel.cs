/*
 * SAT printer input model that adds nothing to BasePrinterInModel.
 */
using MeuVirtualMonitor.Domain.Models;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public class SatImpressoraInModel : BasePrinterInModel
    {
        public SatImpressoraInModel()
        {
        }
    }
}
