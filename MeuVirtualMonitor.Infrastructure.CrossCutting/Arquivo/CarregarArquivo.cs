/*
 * Loads a file from disk either as a System.Drawing image or as a Base64 string of its raw bytes.
 */
using System;

namespace MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo
{
    public class CarregarArquivo
    {
        public static object Carregar(string arquivo)
        {
            return System.Drawing.Image.FromFile(arquivo);
        }
        
        public static string CarregarBase64(string arquivo)
        {
            // A missing file yields null instead of an exception.
            if (System.IO.File.Exists(arquivo)) {
                byte[] bytes = System.IO.File.ReadAllBytes(arquivo);
                return Convert.ToBase64String(bytes);
            }
            else
                return null;
        }
    }
}
