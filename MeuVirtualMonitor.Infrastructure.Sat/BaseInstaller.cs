/*
 * Extension that registers SatAppService as the implementation of ISatAppService in the given
 * container.
 */
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Services;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public static class BaseInstaller
    {
        public static void AddInfraSat(this IAbstractContainer container)
        {
            container.Register<ISatAppService, SatAppService>();
        }
    }
}
