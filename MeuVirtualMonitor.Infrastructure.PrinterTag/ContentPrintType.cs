namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System.ComponentModel;

    /// <summary> 
    /// Informa o inicio e fim de uma palavra como parte de "os pontos Finais" do bloco de texto.
    /// </summary>
    public enum ContentPrintType
    {
        [Description("Start of Text")]
        [DefaultValue("{u0002}")]
        STX = 0x02,
        [Description("End of Text")]
        [DefaultValue("{u0003}")]
        ETX = 0x03
    }
}
