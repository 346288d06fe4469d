namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    /// <summary>
    /// Tipo de ações de impressão
    /// </summary>
    public enum ContentType
    {
        BarCode,
        Image,
        LineVertical,
        LineHorizontal,
        Retangle,
        Text,
        TextFont
    }
}
