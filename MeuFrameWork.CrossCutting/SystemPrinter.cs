/*
 * Holds a printer's name and port as plain settable strings.
 */
namespace MeuFrameWork.CrossCutting {
    public class SystemPrinter {
        public string Name { get; set; }
        public string Port { get; set; }
    }
}
