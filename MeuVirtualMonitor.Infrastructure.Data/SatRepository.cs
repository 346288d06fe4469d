/*
 * Keeps SatConfig entries and a logo image. Writing and reading the logo both get their path from
 * GerarCaminhoLogotipo, so both use the same file.
 */
using System.IO;
using System.Linq;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo;

namespace MeuVirtualMonitor.Infrastructure.Data
{
    public class SatRepository : BaseRepository<SatConfig>, ISatRepository
    {
        public SatRepository() : base("satconfig.json")
        {
        }

        public SatConfig BuscarConfigPadrao()
        {
            // Returns the first entry from GetListAll, or default when the list is empty.
            return GetListAll().FirstOrDefault();
        }

        public string GerarCaminhoLogotipo()
        {
            return CaminhoPadrao.GetPathSubPasta("Imagens", "Logotipo.png", true, null);
        }

        public void GravarConteudoLogotipo(byte[] conteudo)
        {
            // WriteAllBytes overwrites any existing file at that path.
            File.WriteAllBytes(GerarCaminhoLogotipo(), conteudo);
        }

        public string GerarConteudoLogotipo()
        {
            return CarregarArquivo.CarregarBase64(GerarCaminhoLogotipo());
        }
    }
}
