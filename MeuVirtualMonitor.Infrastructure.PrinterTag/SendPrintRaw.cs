namespace MeuVirtualMonitor.Infrastructure.PrinterTag
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Envia o conteudo sem tratamento para a impressora: pelo spooler do Windows com o nome da
    /// impressora (Byte), copiando para o compartilhamento da impressora (Copy) ou gravando na
    /// porta de comunicação (Port)
    /// </summary>
    public class SendPrintRaw : ISendPrint
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DocInfo
        {
            public string DocName;
            public string OutputFile;
            public string DataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool StartDocPrinter(IntPtr printer, int level, [In] DocInfo docInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr printer, byte[] bytes, int count, out int written);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr printer);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr printer);

        private readonly SendPrintType _sendPrintType;

        public SendPrintRaw(SendPrintType sendPrintType)
        {
            _sendPrintType = sendPrintType;
        }

        /// <summary>
        /// Para Copy, printName é o compartilhamento da impressora
        /// </summary>
        public object SendPrint(string printName = null, string printPort = null, object[] contents = null)
        {
            var bytes = Encoding.GetEncoding(1252).GetBytes(string.Concat(contents ?? new object[0]));
            switch (_sendPrintType)
            {
                case SendPrintType.Byte:
                    SendBytes(printName, bytes);
                    break;
                case SendPrintType.Copy:
                    var arquivo = Path.GetTempFileName();
                    File.WriteAllBytes(arquivo, bytes);
                    File.Copy(arquivo, printName, true);
                    File.Delete(arquivo);
                    break;
                case SendPrintType.Port:
                    using (var porta = new FileStream(printPort, FileMode.OpenOrCreate, FileAccess.Write))
                        porta.Write(bytes, 0, bytes.Length);
                    break;
            }
            return StatusPrintingType.Finished;
        }

        private static void SendBytes(string printName, byte[] bytes)
        {
            if (!OpenPrinter(printName, out var printer, IntPtr.Zero))
                throw new Exception("Impressora nao encontrada: " + printName);
            try
            {
                if (!StartDocPrinter(printer, 1, new DocInfo { DocName = "MeuVirtualMonitor", DataType = "RAW" }) || !StartPagePrinter(printer)
                    || !WritePrinter(printer, bytes, bytes.Length, out _) || !EndPagePrinter(printer) || !EndDocPrinter(printer))
                    throw new Exception("Erro ao imprimir em " + printName);
            }
            finally
            {
                ClosePrinter(printer);
            }
        }
    }
}
