using MeuVirtualMonitor.Domain.Dtos;
using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Services
{
    public interface ISatConfigAppService
    {
        SatConfig BuscarConfigPadrao();
        void AdicionarSatConfig(AdicionarSatConfigDto.Envio dto);
        void CopiarArquivoLocal(string modelo);
        void ConfigurarPortaArquivo(string modelo, string porta);
        string GerarCaminhoLogotipo();
        void GravarConteudoLogotipo(byte[] conteudoLogotipo);
    }
}
