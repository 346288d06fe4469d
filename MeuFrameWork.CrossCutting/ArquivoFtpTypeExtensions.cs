/*
 * Tests an ArquivoFtpType against one value with In; IsAny matches only the enum's default value.
 */
namespace MeuFrameWork.CrossCutting
{
    public static class ArquivoFtpTypeExtensions
    {
        public static bool IsAny(this ArquivoFtpType type) => type.In(ArquivoFtpType.Any);
        public static bool IsDirectory(this ArquivoFtpType type) => type.In(ArquivoFtpType.Directory);
        public static bool IsFile(this ArquivoFtpType type) => type.In(ArquivoFtpType.File);
    }
}
