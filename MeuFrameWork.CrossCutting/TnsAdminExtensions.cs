/*
 * Copies the TNS_ADMIN application setting into the environment variable of the same name; a
 * missing setting passes null.
 */
using System.Configuration;

namespace MeuFrameWork.CrossCutting
{
    public static class TnsAdminExtensions
    {
        private const string TNS_ADMIN = "TNS_ADMIN";

        public static void Setar()
        {
            var path = ConfigurationManager.AppSettings[TNS_ADMIN];
            VariavelAmbiente.SetarValor(TNS_ADMIN, path);
        }
    }
}
