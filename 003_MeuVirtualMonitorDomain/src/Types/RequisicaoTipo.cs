using System;

namespace MeuVirtualMonitor.Domain.Types
{
    public enum RequisicaoTipo
    {
        Sat,
        Printer,
        Browser,
        Dfe,
        FiscalManager,
        Prompt,
        RichText,
        PrinterTag,
        Report,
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
