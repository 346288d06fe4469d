/*
 * Holds the XML elements that every fiscal operation request carries: company, configuration, an
 * optional printer and nullable behaviour flags. Each operation's root model inherits these fields
 * and adds its own.
 */
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    public class FmBaseInModel
    {
        [XmlElement("empresa")]
        public FmEmpresaInModel Empresa { get; set; }

        [XmlElement("configuracao")]
        public FmConfiguracaoInModel Configuracao { get; set; }

        [XmlElement("impressora", IsNullable = true)]
        public FmImpressoraInModel Impressora { get; set; }

        /// <summary>
        /// The flags are bool? with IsNullable, so an absent element or one marked xsi:nil leaves
        /// them null, which stays distinct from an explicit false.
        /// </summary>
        [XmlElement("isUtilizaComunicador", IsNullable = true)]
        public bool? IsUtilizaComunicador { get; set; }

        [XmlElement("isUtilizaIntegrador", IsNullable = true)]
        public bool? IsUtilizaIntegrador { get; set; }

        [XmlElement("isImprimirDanfe", IsNullable = true)]
        public bool? IsImprimirDanfe { get; set; }

        [XmlElement("isImprimirResumido", IsNullable = true)]
        public bool? IsImprimirResumido { get; set; }
    }
}
