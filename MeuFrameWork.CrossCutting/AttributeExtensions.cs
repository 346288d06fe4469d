/*
 * Reflection helpers that return the first attribute of type T on a property, field, type or enum
 * value, or null when there is none.
 */
using System;
using System.Linq;
using System.Reflection;
namespace MeuFrameWork.CrossCutting
{
    public static class AttributeExtensions
    {
        public static T GetAttributeProp<T>(this PropertyInfo property) where T : Attribute
        { 
            // When the attribute is applied more than once, only the first one found is returned.
            var atributo = property.GetCustomAttributes(typeof(T), false).FirstOrDefault();
            if (atributo != null)
                return (T)atributo;
            return null;
        }
        public static T GetAttributeField<T>(this FieldInfo field) where T : Attribute
        { 
            var atributo = field.GetCustomAttributes(typeof(T), false).FirstOrDefault();
            if (atributo != null)
                return (T)atributo;
            return null;
        }
        public static T GetAttributeType<T>(this Type type) where T : Attribute
        { 
            // Passing false means attributes declared on base types are not searched.
            var atributo = type.GetCustomAttributes(typeof(T), false).FirstOrDefault();
            if (atributo != null)
                return (T)atributo;
            return null;
        }
        public static T GetAttributeEnum<T>(this Enum valor) where T : Attribute
        {
            Type type = valor.GetType();
            // The enum value is looked up by its name, so a value with no named member, such as an
            // undefined number, finds no member and gives null.
            MemberInfo[] memInfo = type.GetMember(valor.ToString());
            MemberInfo member = memInfo.FirstOrDefault();
            var att = member?.GetCustomAttributes(typeof(T), false).FirstOrDefault();
            // A null att casts to null, so a member without the attribute also gives null.
            return (T)att;
        }
    }
}
