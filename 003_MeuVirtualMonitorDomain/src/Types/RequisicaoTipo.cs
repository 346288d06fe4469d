using System;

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
        public static RequisicaoTipo GetRequisicaoTipo(this string value)
        {
            Enum.TryParse(value, true, out RequisicaoTipo enumType);

            return enumType;
        }
    }
}
