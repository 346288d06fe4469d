/*
 * Attribute naming a DLL file, a configuration file and, optionally, a port field. Both file names
 * are required, and passing null for either throws ArgumentNullException.
 */
using System;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public class ArquivoSatAttribute : Attribute
    {
        #region [ Constructors ]

        public ArquivoSatAttribute(string arquivoDll, string arquivoCfg, string campoPorta = null)
        {
            ArquivoDll = arquivoDll ?? throw new ArgumentNullException(nameof(arquivoDll));
            ArquivoCfg = arquivoCfg ?? throw new ArgumentNullException(nameof(arquivoCfg));
            // The port field name stays null when the caller omits it.
            CampoPorta = campoPorta;
        }
        #endregion [ Constructors ]

        #region [ Properties ]

        public String ArquivoDll { get; }

        public String ArquivoCfg { get; }

        public String CampoPorta { get; }
        #endregion [ Properties ]
    }
}
