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
            var nome = Enum.GetNames(typeof(RequisicaoTipo)).FirstOrDefault(x => x.Equals(value?.Trim(), StringComparison.OrdinalIgnoreCase));

            return nome == null ? default(RequisicaoTipo?) : (RequisicaoTipo)Enum.Parse(typeof(RequisicaoTipo), nome);
        }
    }
}
