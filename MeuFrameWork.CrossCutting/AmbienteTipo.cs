/*
 * Settings read by GetConfig: on each member, XmlElement gives the short command-line key, XmlEnum
 * the configuration key and DefaultValue the fallback, and they are tried in that order.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting {
    public enum AmbienteTipo {
        [XmlElement("t")]
        [XmlEnum("ambiente.tipo")]
        [DefaultValue(DatabaseTipo.Oracle)]
        Tipo,

        [XmlElement("d")]
        [XmlEnum("ambiente.database")]
        [DefaultValue("ORATST")]
        Database,

        [XmlElement("u")]
        [XmlEnum("ambiente.username")]
        [DefaultValue("APPUSER")]
        Username,

        [XmlElement("p")]
        [XmlEnum("ambiente.password")]
        [DefaultValue("PASSWORD_PLACEHOLDER")]
        Password
    }
}
