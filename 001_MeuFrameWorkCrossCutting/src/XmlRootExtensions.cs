/*
 * Wraps a fragment in the element named by the XmlRoot attribute of TInstance, so "<a/>" with
 * ElementName "Pedido" becomes "<Pedido><a/></Pedido>".
 */
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting {
    public static class XmlRootExtensions {
        public static string GetConteudoComXmlRoot<TInstance>(this string conteudo)
        {
            var elementName = typeof(TInstance).GetAttributeType<XmlRootAttribute>().ElementName;

            return $"<{elementName}>{conteudo}</{elementName}>";
        }
    }
}
