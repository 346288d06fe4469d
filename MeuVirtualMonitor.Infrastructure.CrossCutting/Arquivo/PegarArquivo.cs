/*
 * Shows a file-open dialog limited to BMP, JPEG and PNG types and returns the chosen path, or null
 * if the user cancels.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo
{
    public class PegarArquivo
    {
        public static string PegarArquivoImage(string[] extensoes = null)
        {
            if (extensoes == null)
                extensoes = new string[] {".bmp", ".jpg", ".png"};

            var filtros = new System.Collections.Generic.List<string>();

            // Only these three exact, case-sensitive strings are recognised, and the filter order
            // is fixed. For example, {".png", ".jpg"} gives "JPG Files (*.jpg)|*.jpg|PNG Files
            // (*.png)|*.png". With no match the filter is empty.
            if(extensoes.Contains(".bmp"))
                filtros.Add("BMP Files (*.bmp)|*.bmp");

            if (extensoes.Contains(".jpg"))
                filtros.Add("JPG Files (*.jpg)|*.jpg");

            if (extensoes.Contains(".png"))
                filtros.Add("PNG Files (*.png)|*.png");
            
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Select a picture";
                openFileDialog.Filter = string.Join("|", filtros);

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                    return openFileDialog.FileName;
            }

            return null;
        }
    }
}
