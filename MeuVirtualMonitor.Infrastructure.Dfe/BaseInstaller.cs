/*
 * Extension method that registers DfeAppService as the implementation of IDfeAppService in the
 * given container.
 */
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Services;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public static class BaseInstaller
    {
        public static void AddInfraDfe(this IAbstractContainer container)
        {
            container.Register<IDfeAppService, DfeAppService>();
        }
    }
}
