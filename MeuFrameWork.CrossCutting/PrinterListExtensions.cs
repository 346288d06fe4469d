/*
 * Queries Windows Management Instrumentation for the Win32_Printer class and returns each
 * printer's name together with the port it uses.
 */
using System.Collections.Generic;
using System.Management;

namespace MeuFrameWork.CrossCutting
{
    public static class PrinterListExtensions
    {
        public static List<SystemPrinter> GetPrinters()
        {
            List<SystemPrinter> list = new List<SystemPrinter>();
            // Only Name and PortName are selected, the two properties read below.
            using (ManagementObjectSearcher printerQuery = new ManagementObjectSearcher("Select Name, PortName from Win32_Printer"))
            using (ManagementObjectCollection printers = printerQuery.Get())
                foreach (ManagementObject printer in printers)
                    using (printer)
                        list.Add(new SystemPrinter { Name = (string)printer.GetPropertyValue("Name"), Port = (string)printer.GetPropertyValue("PortName") });
            return list;
        }
    }
}
