using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Interfaces
{
    public interface ISatRepository : IRepository<SatConfig>
    {
        SatConfig BuscarConfigPadrao();
        string GerarCaminhoLogotipo();
        void GravarConteudoLogotipo(byte[] conteudo);
        string GerarConteudoLogotipo();
    }
}
