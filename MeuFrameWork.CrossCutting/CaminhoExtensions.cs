/*
 * Parses a path or URI string into a PathModel and offers clones and partial concatenations of
 * one.
 */
using System;
using System.IO;

namespace MeuFrameWork.CrossCutting
{
    public static class CaminhoExtensions
    {
        /// <summary>
        /// A value containing "://" is treated as a URI with '/' separators, anything else as a
        /// drive path with '\\'. Separators of the other kind are converted and doubled ones
        /// collapsed. LeftStr and RightStr then peel off the protocol part, host, directory path
        /// and file name in that order. User and pass are stored as given.
        /// </summary>
        public static CaminhoModel.PathModel GetPathModel(this string value, string user = null, string pass = null)
        {
            var prot = value.Contains("://") ? "://" : ":\\";
            var sepa = value.Contains("://") ? "/" : "\\";
            var sepaOld = value.Contains("://") ? "\\" : "/";

            var protocolo = value.LeftStr(prot, false, true);
            value = value.RightStr(prot);
            value = value.Replace(sepaOld, sepa);
            value = value.Replace(sepa + sepa, sepa);

            var host = value.LeftStr(sepa);
            value = value.RightStr(sepa);

            var path = value.LeftStr(sepa, true);
            value = value.RightStr(sepa, true);

            var file = value;

            return CaminhoModel.PathModel.New(
                protocolo, 
                sepa,
                host,
                user, 
                pass, 
                path, 
                file
            );
        }

        public static CaminhoModel.PathModel GetClone(this CaminhoModel.PathModel model)
        {
            // Sepa is passed explicitly, so the copy keeps it rather than recomputing it from
            // Prot.
            return CaminhoModel.PathModel.New(model.Prot, model.Sepa, model.Host, model.User, model.Pass, model.Path, model.File);
        }

        public static string GetProtAndHost(this CaminhoModel.PathModel model) => model.Prot + model.Host + model.Sepa;

        public static string GetHostAndPath(this CaminhoModel.PathModel model) => model.Host + model.Sepa + model.Path + model.Sepa;

        public static string GetPathAndFile(this CaminhoModel.PathModel model) => model.Path + model.Sepa + model.File;
    }
}
