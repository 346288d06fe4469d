/*
 * Maps a LoggerTipo to its enum name and to the values GetXmlEnum and GetXmlElement return for it.
 */
namespace MeuFrameWork.CrossCutting
{
    public static class LoggerTipoExtensions
    {
        public static string ToValue(this LoggerTipo tipo) => tipo.ToString();
        public static string GetConfig(this LoggerTipo tipo) => tipo.GetXmlEnum();
        public static string GetValueDef(this LoggerTipo tipo) => tipo.GetXmlElement();
    }
}
