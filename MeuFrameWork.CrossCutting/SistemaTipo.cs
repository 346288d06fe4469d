/*
 * System settings read through EnumConfigExtensions: the appSettings key in XmlEnum and the
 * fallback in DefaultValue.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting
{
    public enum SistemaTipo
    {
        [XmlEnum("sistema.qtdeThread")]
        [DefaultValue(4)]
        QtdeThread,

        [XmlEnum("sistema.isMessageThread")]
        [DefaultValue("true")]
        IsMessageThread
    }
}
