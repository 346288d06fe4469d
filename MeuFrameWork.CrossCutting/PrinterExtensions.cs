/*
 * Lists the printers installed on the machine by name and reports the default printer, using
 * System.Drawing.Printing.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace MeuFrameWork.CrossCutting
{
    public class PrinterExtensions
    {
        public static String GetPrinterNamePadrao()
        {
            // A new PrinterSettings starts on the default printer, so its PrinterName is that
            // printer's name.
            PrinterSettings settings = new PrinterSettings();
            return settings.PrinterName;
        }
        public static List<String> GetPrinters()
        {
            List<String> lista = new List<String>();
            foreach (String printer in PrinterSettings.InstalledPrinters) lista.Add(printer);
            return lista;
        }
    }
    
}
