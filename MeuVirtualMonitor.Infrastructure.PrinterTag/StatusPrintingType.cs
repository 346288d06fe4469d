namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    /// <summary>
    /// Tipo de status de impressão
    /// </summary>
    public enum StatusPrintingType
    {
        Started,
        Finished
    }
}
