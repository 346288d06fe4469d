/*
 * Log levels and outputs. XmlEnum names the appSettings key that switches each one on ("true")
 * and XmlElement gives the value used when the key is missing.
 */
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting
{
    public enum LoggerTipo
    {
        [XmlEnum("logger.debug")]
        [XmlElement("false")]
        Debug,

        [XmlEnum("logger.erro")]
        [XmlElement("true")]
        Erro,

        [XmlEnum("logger.info")]
        [XmlElement("true")]
        Info,

        [XmlEnum("logger.arqLog")]
        [XmlElement("true")]
        ArqLog,

        [XmlEnum("logger.memLog")]
        [XmlElement("false")]
        MemLog,

        [XmlEnum("logger.conLog")]
        [XmlElement("false")]
        ConLog
    }
}
