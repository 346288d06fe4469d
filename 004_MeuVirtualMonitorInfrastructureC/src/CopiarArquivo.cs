using System.IO;

namespace MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo
{
    public class CopiarArquivo
    {
        public static void CopiarTamamhoDiferente(string arquivoOrigem, string arquivoDestino)
        {
            //ignorar se tiver os tamanhos iguais
            if (ConteMesmoTamamho(arquivoOrigem, arquivoDestino))
                return;

            try
            {
                //apagar arquivo destino
                if (File.Exists(arquivoDestino))
                    File.Delete(arquivoDestino);

                //copiar arquivo
                File.Copy(arquivoOrigem, arquivoDestino);
            }
            catch
            {

            }
        }

        private static bool ConteMesmoTamamho(string arquivoOrigem, string arquivoDestino)
        {
            if (File.Exists(arquivoOrigem) && File.Exists(arquivoDestino))
            {
                FileInfo file = new FileInfo(arquivoOrigem);
                FileInfo file2 = new FileInfo(arquivoDestino);

                return file.Length == file2.Length;
            }
            else
                return false;
        }
    }
}
