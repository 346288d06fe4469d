/*
 * Writes and reads whole text files: writing creates the folder when it is missing, and reading a
 * missing file gives null.
 */
using System.IO;

namespace MeuFrameWork.CrossCutting
{
    public static class ArquivoDiretorio
    {
        public static void GravarArquivo(string caminho, string conteudo)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            File.WriteAllText(caminho, conteudo);
        }

        public static string CarregarArquivo(string caminho)
        {
            return File.Exists(caminho) ? File.ReadAllText(caminho) : null;
        }
    }
}
