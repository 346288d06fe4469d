namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    /// <summary>
    /// Tipo de envio de impressão
    /// </summary>
    public enum SendPrintType
    {
        Byte,
        Copy,
        Port
    }
}
