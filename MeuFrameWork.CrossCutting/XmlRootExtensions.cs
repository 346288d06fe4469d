/*
 * Wraps a fragment in the element named by the XmlRoot attribute of TInstance, so "<a/>" with
 * ElementName "Pedido" becomes "<Pedido><a/></Pedido>", and reads that element into a TInstance;
 * a null fragment gives an instance with no member set.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting {
    public static class XmlRootExtensions {
        public static string GetConteudoComXmlRoot<TInstance>(this string conteudo)
        {
            var elementName = typeof(TInstance).GetAttributeType<XmlRootAttribute>().ElementName;

            return $"<{elementName}>{conteudo}</{elementName}>";
        }

        public static TInstance GetInstanceComRootXml<TInstance>(this string conteudo)
        {
            using (var reader = XmlReader.Create(new StringReader(conteudo.GetConteudoComXmlRoot<TInstance>())))
                return XmlExtensions.GetInstance<TInstance>(reader);
        }
    }
}
