namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using MeuFrameWork.CrossCutting;
    using MeuVirtualMonitor.Domain.Services;

    public static class BaseInstaller
    {
        public static void AddInfraPrinterTag(this IAbstractContainer container)
        {
            container.Register<IPrinterTagAppService, PrinterTagAppService>();
            container.Register<IPrinterAppService, PrinterAppService>();
        }
    }
}
