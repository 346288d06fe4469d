/*
 * Registers the data-layer repositories with the container, mapping each domain repository
 * interface to its JSON-file-backed implementation; AddInfraData is an extension method, so
 * callers invoke it on their container.
 */
namespace MeuVirtualMonitor.Infrastructure.Data
{
    using MeuFrameWork.CrossCutting;
    using MeuVirtualMonitor.Domain.Interfaces;
    using MeuVirtualMonitor.Domain.Interfaces.Repositories;

    public static class BaseInstaller
    {
        public static void AddInfraData(this IAbstractContainer container)
        {
            container.Register<IImpressoraRepository, ImpressoraRepository>();
            container.Register<ISatRepository, SatRepository>();
            container.Register<INfceRepository, NfceRepository>();
            container.Register<ITermoLgpdRepository, TermoLgpdRepository>();
        }
    }
}
