/*
 * XML serialization of whole objects: GetXml writes an object as XML without declaration or
 * namespaces, and GetInstanceFromFile reads a file into an object, giving null when the file
 * does not hold one, and deletes the file when asked.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting
{
    public static class XmlExtensions
    {
        public static string GetXml(this object obj)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (var texto = new StringWriter())
            {
                using (var writer = XmlWriter.Create(texto, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj, namespaces);
                return texto.ToString();
            }
        }

        public static T GetInstanceFromFile<T>(this string arquivo, bool deleteFile = false) where T : class
        {
            try
            {
                using (var reader = XmlReader.Create(arquivo))
                    return GetInstance<T>(reader);
            }
            catch (Exception ex)
            {
                Logger.Erro("Arquivo sem o layout esperado: " + arquivo, ex: ex);
                return null;
            }
            finally
            {
                if (deleteFile && File.Exists(arquivo))
                    File.Delete(arquivo);
            }
        }

        internal static T GetInstance<T>(XmlReader reader) => (T)new XmlSerializer(typeof(T)).Deserialize(reader);
    }
}
