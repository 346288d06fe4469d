using System;
using System.Linq;

namespace MeuVirtualMonitor.Domain.Types
{
    public enum RequisicaoTipo
    {
        SAT,
        PRINTERDIRECT,
        HTMLWEBBROWSER,
        DFE,
        FASTREPORT,
        CONSOLE,
        RICHTEXTBOX,
        PRINTERTAG,
        REPORT,
    }

    public static class RequisicaoTipoExtensions
    {
        /// <summary>
        /// Only the names of the nine types are taken, in any letter case; any other text gives null.
        /// </summary>
        public static RequisicaoTipo? GetRequisicaoTipo(this string value)
        {
            return Enum.GetValues(typeof(RequisicaoTipo)).Cast<RequisicaoTipo?>()
                .FirstOrDefault(x => x.ToString().Equals(value?.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
