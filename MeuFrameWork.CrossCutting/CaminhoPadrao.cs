/*
 * Builds paths under a base folder, the application's base directory unless PathPadrao is
 * reassigned or pastaPadrao is passed.
 */
using System;
using System.IO;

namespace MeuFrameWork.CrossCutting
{
    public class CaminhoPadrao
    {
        public static string PathPadrao { get; set; }

        static CaminhoPadrao()
        {
            PathPadrao = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Example: base "C:\app\", subPasta "logs" and nomeArquivo "a.txt" give
        /// "C:\app\logs\a.txt". The folder is created only for a non-blank subPasta with
        /// isCreateSubPasta set. A rooted nomeArquivo replaces the whole path, as Path.Combine
        /// does.
        /// </summary>
        public static string GetPathSubPasta(
            string subPasta = null, 
            string nomeArquivo = null, 
            bool isCreateSubPasta = false, 
            string pastaPadrao = null)
        {
            var pathDirectory = pastaPadrao ?? PathPadrao; 
            if (!string.IsNullOrWhiteSpace(subPasta))
            {
                pathDirectory = Path.Combine(pathDirectory, subPasta); 
                if (isCreateSubPasta)
                    if (!Directory.Exists(pathDirectory))
                        Directory.CreateDirectory(pathDirectory);
            }
            if (!string.IsNullOrWhiteSpace(nomeArquivo))
            {
                pathDirectory = Path.Combine(pathDirectory, nomeArquivo);
            }
            return pathDirectory;
        }
    }
}
