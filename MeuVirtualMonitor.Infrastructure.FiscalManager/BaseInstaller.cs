/*
 * Registers FmAppService as the implementation of IFmAppService in the shared container, making
 * the fiscal manager available to callers that resolve the interface.
 */
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Services;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    public static class BaseInstaller
    {
        public static void AddInfraFiscalManager(this IAbstractContainer container)
        {
            container.Register<IFmAppService, FmAppService>();
        }
    }
}
