/*
 * Turns objects and lists into JSON text by reflecting over public properties, with flags that
 * control property names and whether null members are written. Serialize chooses array or object
 * form. Objects recurse through SerializeProp, which sends nested lists, nested objects and plain
 * values to their own serializers according to the property's DataTypeSubEnum kind. Plain values
 * are converted with GetConvert.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting
{
    public class JsonSerializer
    {
        private const string _null = "null";
        private JsonSerializeEnum[] _flags;

        public JsonSerializer(JsonSerializeEnum[] flags = null)
        {
            SetFlags(flags);
        }
        public void SetFlags(JsonSerializeEnum[] flags = null)
        {
            // Without flags, names come from XmlElement, the first letter is lower-cased, and null
            // members are left out.
            _flags = flags ?? new[] { JsonSerializeEnum.PriMinuscula, JsonSerializeEnum.XmlElement, JsonSerializeEnum.NotElementNull };
        }
        public string Serialize(object obj)
        {
            var arr = obj as IList;
            // Any IList, arrays included, becomes a JSON array.
            return arr != null ? SerializeLst(arr) : SerializeObj(obj);
        }


        private string SerializeLst(IList list)
        {
            if (list == null) return _null;
            var retorno = new ListOfString(",", "[", "]");
            // Each item is written as a member of its own type, so plain values keep their form.
            foreach (object item in list)
                retorno.Add(SerializeProp(item?.GetType() ?? typeof(object), item));
            // An empty list gives "[]".
            return retorno.Any() ? retorno.ToValue() : "[]";
        }
        private string SerializeObj(object obj)
        {
            var retorno = new ListOfString(",", "{", "}");
            if (obj != null)
            {
                foreach (PropertyInfo prop in obj.GetType().GetProperties())
                {
                    var nome = SerializeAttr(prop);
                    var valor = SerializeProp(prop.PropertyType, prop.GetValue(obj));
                    if (IsAddValueNull(valor))
                        retorno.Add("\"" + nome + "\":" + valor);
                }
            }
            // A null object and an object with no written members both give the text null rather
            // than {}.
            return retorno.Any() ? retorno.ToValue() : _null;
        }

        private bool IsAddValueNull(string value)
        {
            // A member is kept unless NotElementNull is set and its value serialized to null.
            return !_flags.Contains(JsonSerializeEnum.NotElementNull) || !_null.Equals(value);
        }
        private string SerializeAttr(PropertyInfo prop)
        {
            var retorno = prop.Name;
            // For example, a property NomeCliente marked XmlElement("Cliente") is written as
            // cliente under the default flags.
            if (_flags.Contains(JsonSerializeEnum.XmlElement))
                retorno = prop.GetAttributeProp<XmlElementAttribute>()?.ElementName ?? prop.Name;
            if (_flags.Contains(JsonSerializeEnum.PriMaiuscula))
                retorno = retorno.PriMaiuscula();
            // Lower-casing runs last, so it wins when both case flags are set.
            if (_flags.Contains(JsonSerializeEnum.PriMinuscula))
                retorno = retorno.PriMinuscula();
            return retorno;
        }
        private string SerializeProp(System.Type type, object conteudo)
        {
            var tipo = type.GetDataTypeSub();

            switch (tipo.Value)
            {
                case DataTypeSubEnum.Lst:
                    return SerializeLst(conteudo as IList);
                case DataTypeSubEnum.Obj:
                    return SerializeObj(conteudo);
                case DataTypeSubEnum.Val:
                    return SerializeVal(conteudo);
                default:
                    // Kinds other than these three are written as their ToString text, without
                    // quotes.
                    return conteudo != null ? conteudo.ToString() : null;
            }
        }
        private string SerializeVal(object value)
        {
            return value != null ? value.GetConvert() : _null;
        }
    }
}
