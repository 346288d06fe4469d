/*
 * Fills an IAmbiente with its type, database, username and password, each resolved by GetConfig
 * from three sources in order.
 */
namespace MeuFrameWork.CrossCutting {
    public static class IAmbienteExtensions {
        public static void SetAmbiente(this IAmbiente ambiente)
        {
            ambiente.SetTipo(AmbienteTipo.Tipo.GetConfig());
            ambiente.SetDatabase(AmbienteTipo.Database.GetConfig());
            ambiente.SetUsername(AmbienteTipo.Username.GetConfig());
            ambiente.SetPassword(AmbienteTipo.Password.GetConfig());
        }
        
        /// <summary>
        /// Tries the command-line value first, using the key from GetXmlElement, then the
        /// configuration setting named by GetXmlEnum, then the enum's DefaultValue as text. An
        /// empty result moves on to the next source.
        /// </summary>
        public static string GetConfig(this AmbienteTipo tipo)
        {
            var paramUtil = ParamUtilExtensions.Get();
            var value = paramUtil.Get(tipo.GetXmlElement());

            if (value.IsEmpty())
                value = ConfigurationApp.GetStr(tipo.GetXmlEnum());

            if (value.IsEmpty())
                value = tipo.GetDefaultValueEnum().ToString();

            return value;
        }
    }
}
