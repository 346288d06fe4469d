/*
 * Defines the enviarDadosCancelamento request, which adds the cancellation payload as text and the
 * isBase64 flag. An extension builds the request from an XML string, and the cancellation DANFE
 * print reuses these fields.
 */
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;

namespace MeuVirtualMonitor.Infrastructure.FiscalManager
{
    [XmlRoot("enviarDadosCancelamento")]
    public class FmEnviarDadosCancelamentoInModel: FmBaseInModel
    {
        [XmlElement("dadosCancelamento")]
        public string DadosCancelamento { get; set; }

        /// <summary>
        /// Null when the element is absent or nil, which keeps "not stated" apart from an explicit
        /// false.
        /// </summary>
        [XmlElement("isBase64", IsNullable = true)]
        public bool? IsBase64 { get; set; }
    }

    public static class FmEnviarDadosCancelamentoInModelExtensions
    {
        public static FmEnviarDadosCancelamentoInModel GetFmEnviarDadosCancelamentoInModel(this object parametros)
        {
            var xml = parametros as string;
            return xml.GetInstanceComRootXml<FmEnviarDadosCancelamentoInModel>();
        }
    }
}
