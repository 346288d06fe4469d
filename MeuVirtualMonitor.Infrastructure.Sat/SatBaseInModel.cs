/*
 * Holds the XML-bound fields that every SAT request shares: company, configuration, printer and
 * nullable switches. A switch left out of the XML stays null, and SatAppService then chooses its
 * default. The communicator and printing default to on, and the integrator to off. Summarised
 * printing, preview and setup fall back to the default config, then to off.
 */
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public class SatBaseInModel
    {
        #region Public Properties   
        [XmlElement("empresa")]
        public SatEmpresaInModel Empresa { get; set; }

        [XmlElement("configuracao")]
        public SatConfiguracaoInModel Configuracao { get; set; }

        [XmlElement("impressora", IsNullable = true)]
        public SatImpressoraInModel Impressora { get; set; }

        [XmlElement("isUtilizaComunicador", IsNullable = true)]
        public bool? IsUtilizaComunicador { get; set; }

        [XmlElement("isUtilizaIntegrador", IsNullable = true)]
        public bool? IsUtilizaIntegrador { get; set; }

        [XmlElement("isImprimirDanfe", IsNullable = true)]
        public bool? IsImprimirDanfe { get; set; }

        [XmlElement("isImprimirResumido", IsNullable = true)]
        public bool? IsImprimirResumido { get; set; }

        [XmlElement("isMostrarPreview", IsNullable = true)]
        public bool? IsMostrarPreview { get; set; }

        [XmlElement("isMostrarSetup", IsNullable = true)]
        public bool? IsMostrarSetup { get; set; }
        #endregion Public Properties
    }
}
