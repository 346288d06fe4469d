using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Models;
using MeuVirtualMonitor.Domain.Services;

namespace MeuVirtualMonitor.Domain.Extensions
{
    public static class PrinterNameExtensions
    {
        public static string GetPrinterName(this BasePrinterInModel printer)
        {
            var impressoraAppService = AbstractContainer.Instance.Resolve<IImpressoraAppService>();
            var nomeImpressoraFila = impressoraAppService.GetNomeImpressoraFila(printer?.Fila ?? 0);
            return string.Empty.Coalesce(printer?.Nome, nomeImpressoraFila, PrinterExtensions.GetPrinterNamePadrao());
        }

        public static string GetPrinterShare(this BasePrinterInModel printer)
        {
            var impressoraAppService = AbstractContainer.Instance.Resolve<IImpressoraAppService>();
            var compartilhamentoFila = impressoraAppService.GetCompartilhamentoImpressoraFila(printer?.Fila ?? 0);
            return string.Empty.Coalesce(printer?.Compartilhamento, compartilhamentoFila, PrinterExtensions.GetPrinterNamePadrao());
        }
    }
}
