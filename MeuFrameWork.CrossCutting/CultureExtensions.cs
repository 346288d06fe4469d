/*
 * Sets Brazilian Portuguese (pt-BR) as the culture and UI culture for the calling thread, and as
 * the default for threads created afterwards; this changes how numbers and dates are formatted and
 * parsed, and the method can be called on any object.
 */
using System.Globalization;
using System.Threading;

namespace MeuFrameWork.CrossCutting
{
    public static class CultureExtensions
    {
        public static void SetarCultura(this object application)
        {
            var cultura = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentCulture = cultura;
            Thread.CurrentThread.CurrentUICulture = cultura;
            CultureInfo.DefaultThreadCurrentCulture = cultura;
            CultureInfo.DefaultThreadCurrentUICulture = cultura;
        }
    }
}
