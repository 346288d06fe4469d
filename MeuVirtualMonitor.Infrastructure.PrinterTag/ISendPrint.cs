namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    /// <summary>
    /// Enviar conteudo para impressão
    /// </summary>
    public interface ISendPrint
    {
        /// <summary>
        /// Imprimir conteudo
        /// </summary>
        /// <param name="printName">Nome da impressora</param>
        /// <param name="printPort">Porta de comunicação</param>
        /// <param name="contents">Lista referente ao conteudo de impressão</param>
        /// <returns>Retorna: <![CDATA[<StatusPrintingType.Started | StatusPrintingType.Finished>]]></returns>
        object SendPrint(string printName = null, string printPort = null, object[] contents = null);
    }
}
