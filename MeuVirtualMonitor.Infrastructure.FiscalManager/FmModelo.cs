/*
 * Lists the fiscal document models and converts text to one of them without regard to letter case.
 */
namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    public enum FmModelo
    {
        Ecf,
        Manual,
        Mfe,
        Nfce,
        Nfe,
        Sat
    }

    public static class FmModeloExtensions
    {
        public static FmModelo GetFmModelo(this string value)
        {
            FmModelo conversao;
            // Failed parsing, including null text, leaves conversao at default, which is Ecf. For
            // example, "nfce" gives Nfce, "xyz" gives Ecf and "3" gives Nfe.
            System.Enum.TryParse(value, true, out conversao);
            return conversao;
        }
    }
}
