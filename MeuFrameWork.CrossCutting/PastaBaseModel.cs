/*
 * Builds folder paths under a base folder and creates them when missing, so callers always get an
 * existing directory.
 */
using System;
using System.IO;

namespace MeuFrameWork.CrossCutting {
    public class PastaBaseModel {
        protected string GetPastaBase(string pastaBase, params string[] subPastas)
        {
            var pasta = Path.Combine(pastaBase, Path.Combine(subPastas));

            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);

            return pasta;
        }

        protected string GetPasta(params string[] subPastas)
        {
            // Paths are anchored at the application base directory, so GetPasta("Log") gives
            // <base>\Log.
            var pastaInstance = AppDomain.CurrentDomain.BaseDirectory;
            return GetPastaBase(pastaInstance, subPastas);
        }
    }
}
