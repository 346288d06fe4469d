/*
 * Printer settings for fiscal requests, inheriting every field from BasePrinterInModel without
 * additions.
 */
using MeuVirtualMonitor.Domain.Models;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    public class FmImpressoraInModel : BasePrinterInModel
    {
    }
}
