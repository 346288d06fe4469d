namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    /// <summary>
    /// Manipulador de conteudo de impressão
    /// </summary>
    public interface IPrintContent
    {
        /// <summary>
        /// Define o nome da impressora
        /// </summary>
        /// <param name="printName">Nome da impressora</param>
        void SetPrintName(string printName);

        /// <summary>
        /// Define a porta de comunicação
        /// </summary>
        /// <param name="printPort">Porta de comunicação</param>
        void SetPrintPort(string printPort);
        
        /// <summary>
        /// Define o conteudo de impressão
        /// </summary>
        /// <param name="contents">Conteudo de impressão</param>
        void SetContents(object[] contents);

        /// <summary>
        /// Imprimir conteudo
        /// </summary>
        /// <returns>Objeto</returns>
        object PrintContents();
    }
}
