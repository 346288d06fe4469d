/*
 * Three entry kinds, Any, Directory and File, with no behaviour attached here.
 */
namespace MeuFrameWork.CrossCutting {
    public enum ArquivoFtpType {
        Any,
        Directory,
        File
    }
}
