/*
 * REPLACEMENT of ACBr.Net.DFe.Core.Common (outside library, not served here): only the enums the
 * monitor uses, with the numeric values its casts need.
 */
namespace ACBr.Net.DFe.Core.Common
{
    public enum DFeTipoAmbiente
    {
        Producao = 1,
        Homologacao = 2
    }

    /// <summary>States by their IBGE codes, the first two digits of an access key.</summary>
    public enum DFeCodUF
    {
        RO = 11, AC = 12, AM = 13, RR = 14, PA = 15, AP = 16, TO = 17,
        MA = 21, PI = 22, CE = 23, RN = 24, PB = 25, PE = 26, AL = 27, SE = 28, BA = 29,
        MG = 31, ES = 32, RJ = 33, SP = 35,
        PR = 41, SC = 42, RS = 43,
        MS = 50, MT = 51, GO = 52, DF = 53
    }

    public enum FiltroDFeReport
    {
        Nenhum
    }
}

namespace ACBr.Net.Core.Extensions
{
    public static class ByteExtensions
    {
        public static System.Drawing.Image ToImage(this byte[] bytes)
        {
            using (var stream = new System.IO.MemoryStream(bytes))
            using (var imagem = System.Drawing.Image.FromStream(stream))
                return new System.Drawing.Bitmap(imagem);
        }
    }
}

namespace ACBr.Net.Integrador
{
    /// <summary>The fiscal integrator's settings: its validator key and the folders it reads and writes.</summary>
    public class ACBrIntegrador
    {
        public IntegradorConfiguracoes Configuracoes { get; } = new IntegradorConfiguracoes();
    }

    public class IntegradorConfiguracoes
    {
        public string ChaveAcessoValidador { get; set; }
        public string PastaInput { get; set; }
        public string PastaOutput { get; set; }
        public int TimeOut { get; set; }
    }
}
