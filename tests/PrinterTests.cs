using MeuFrameWork.CrossCutting;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class PrinterTests
    {
        [Fact]
        public void ListaAsImpressorasEAPadraoDoCups()
        {
            Assert.Equal("PDF", PrinterExtensions.GetPrinterNamePadrao());
            Assert.Contains("PDF", PrinterExtensions.GetPrinters());
        }
    }
}
