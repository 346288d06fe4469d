namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    /// <summary>
    /// Linguagem de impressão
    /// </summary>
    public enum LanguageType
    {
        Content,
        LanguageA,
        LanguageB,
        LanguageZ
    }
}
