/*
 * Copies one file over another only when their sizes differ, so a destination that already matches
 * the source's length is left untouched.
 */
using System.IO;

namespace MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo
{
    public class CopiarArquivo
    {
        public static void CopiarTamanhoDiferente(string arquivoOrigem, string arquivoDestino)
        {
            //ignorar se tiver os tamanhos iguais
            if (ContemMesmoTamanho(arquivoOrigem, arquivoDestino))
                return;

            // Any failure in the delete or the copy is swallowed, so callers get no signal.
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

        /// <summary>
        /// Compares lengths only, so same-sized files with different content count as equal.
        /// Returns false if either file is missing, which forces a copy attempt.
        /// </summary>
        private static bool ContemMesmoTamanho(string arquivoOrigem, string arquivoDestino)
        {
            if (File.Exists(arquivoOrigem) && File.Exists(arquivoDestino))
            {
                FileInfo origem = new FileInfo(arquivoOrigem);
                FileInfo destino = new FileInfo(arquivoDestino);

                return origem.Length == destino.Length;
            }
            else
                return false;
        }
    }
}
