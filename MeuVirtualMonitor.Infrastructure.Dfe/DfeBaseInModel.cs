/*
 * Common request fields shared by every DFe operation model, bound from camelCase XML elements:
 * company, configuration, an optional printer and two optional print flags. The three small
 * subclasses only give domain base models local names so they can be used here.
 */
using MeuVirtualMonitor.Domain.Models;
using System.Xml.Serialization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    /// <summary>
    /// Base of every request model. Subclasses add their own XmlRoot and operation fields, and
    /// these members are read from the same child element names under any root.
    /// </summary>
    public class DfeBaseInModel
    {
        /// <summary>
        /// Obtém ou define empresa
        /// </summary>
        [XmlElement("empresa")]
        public DfeEmpresaInModel Empresa { get; set; }
                
        /// <summary>
        /// Obtém ou define configuração
        /// </summary>
        [XmlElement("configuracao")]
        public DfeConfiguracaoInModel Configuracao { get; set; }

        /// <summary>
        /// Obtém ou define impressora
        /// </summary>
        [XmlElement("impressora", IsNullable = true)]
        public DfeImpressoraInModel Impressora { get; set; }

        /// <summary>
        /// Imprimir Danfe?
        /// </summary>
        [XmlElement("isImprimirDanfe", IsNullable = true)]
        public bool ? IsImprimirDanfe { get; set; }

        /// <summary>
        /// Imprimir resumido?
        /// </summary>
        [XmlElement("isImprimirResumido", IsNullable = true)]
        public bool ? IsImprimirResumido { get; set; }
    }

    /// <summary>
    /// Inherits BaseDfeInModel, which is a different type from DfeBaseInModel above despite the
    /// similar name.
    /// </summary>
    public class DfeConfiguracaoInModel : BaseDfeInModel
    {
    }

    public class DfeEmpresaInModel : BaseEmpresaInModel
    {
    }

    public class DfeImpressoraInModel : BasePrinterInModel
    {
    }
}
