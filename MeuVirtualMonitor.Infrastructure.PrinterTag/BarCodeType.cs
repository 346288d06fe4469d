namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    /// <summary>
    /// Type de código de barras
    /// </summary>
    public enum BarCodeType
    {
        Code128_A,
        Code128_B,
        Code128_C,
        Code93,
        Ean8,
        Ean13,
        Inter1of5
    }
}
