/*
 * Rejects an image wider than 92 or taller than 65 by throwing, and silently ignores a path that
 * does not exist.
 */
using System;
using System.Drawing;
using System.IO;

namespace MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo
{
    public class ValidarArquivo
    {
        private const int _alturaMaxima = 65;
        private const int _larguraMaxima = 92;

        public static void ValidarTamanhoImage(string arquivo)
        {
            if (!File.Exists(arquivo))
                return;

            using(Image img = Image.FromFile(arquivo)) 
            {
                // Either dimension alone fails the check, e.g. 80 wide by 70 high exceeds the
                // height limit.
                if(img.PhysicalDimension.Width > _larguraMaxima || img.PhysicalDimension.Height > _alturaMaxima)
                    throw new Exception($"Tamanho da imagem excede ao permitido (Altura {_alturaMaxima} x Largura {_larguraMaxima})");
            }
        }
    }
}
