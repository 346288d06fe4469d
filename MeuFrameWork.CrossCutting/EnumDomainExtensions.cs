/*
 * Reads attributes attached to enum members and converts between enum values and strings.
 * GetAttributeEnum finds the member field named by the value and returns its first attribute of
 * the requested type. The Description, XmlElement, XmlEnum and DefaultValue readers wrap it with
 * fallbacks, with the XmlEnum name serving as the stored value and the Description as the display
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace MeuFrameWork.CrossCutting
{
    public static class EnumDomainExtensions
    {
        public static IEnumerable<object> GetEnum<TEnum>()
            where TEnum : struct
        {
            var type = typeof(TEnum);
            var values = Enum.GetValues(type);

            // Builds one anonymous Name/Value pair per member, sorted by display name. The query
            // is deferred, so it runs again each time the result is enumerated.
            return from i in Enumerable.Range(0, values.Length)
                      let name = ((TEnum)values.GetValue(i)).GetDescriptionEnum() // < -- NOME QUE APARECE
                      let value = ((TEnum)values.GetValue(i)).GetXmlEnum()        // < -- DESTINO
                      let data = new { Name = name, Value = value }
                      orderby data.Name
                      select data as object;
        }

        public static TAtrib GetAttributeEnum<TEnum, TAtrib>(this TEnum enumValue)
            where TEnum : struct
            where TAtrib : Attribute
        {
            var memInfo = enumValue.GetType().GetMember(enumValue.ToString());
            // When a value matches no member, such as an undefined number or a combination of
            // flags, GetMember finds nothing and the result is null.
            return memInfo.FirstOrDefault()?.GetCustomAttributes(typeof(TAtrib), false).FirstOrDefault() as TAtrib;
        }

        public static TAtrib GetAttributeEnum<TEnum, TAtrib>(string name)
            where TEnum : struct
            where TAtrib : Attribute
        {
            var t = (TEnum)Enum.Parse(typeof(TEnum), name);
            return t.GetAttributeEnum<TEnum, TAtrib>();
        }

        public static TEnum GetEnumFromValue<TEnum>(string value)
            where TEnum : struct
        {
            var e = (TEnum)Enum.Parse(typeof(TEnum), "-1");
            var enumList = Enum.GetNames(typeof(TEnum));
            foreach (var name in enumList)
            {
                var item = (TEnum)Enum.Parse(typeof(TEnum), name);
                // Compares each member's XmlEnum name, or its plain name when it has none, with
                // the value, case-sensitively.
                if (item.GetXmlEnum() == value)
                    return item;
            }
            return e;
        }

        public static string GetDescriptionEnum<TEnum>(this TEnum value, string def = null)
            where TEnum : struct
        {
            var descriptionAttribute = value.GetAttributeEnum<TEnum, DescriptionAttribute>();
            // Falls back first to def and then to the member name; for an undefined numeric value
            // that name is the number itself, such as "5".
            return descriptionAttribute?.Description ?? def ?? value.ToString();
        }

        public static string GetXmlElement<TEnum>(this TEnum value, string def = null)
            where TEnum : struct
        {
            var xmlElementAttribute = value.GetAttributeEnum<TEnum, XmlElementAttribute>();
            return xmlElementAttribute?.ElementName ?? def ?? value.ToString();
        }

        public static string GetXmlEnum<TEnum>(this TEnum value, string def = null)
            where TEnum : struct
        {
            var xmlEnumAttribute = value.GetAttributeEnum<TEnum, XmlEnumAttribute>();
            return xmlEnumAttribute?.Name ?? def ?? value.ToString();
        }

        public static object GetDefaultValueEnum<TEnum>(this TEnum value, object def = null)
            where TEnum : struct
        {
            var valueAttribute = value.GetAttributeEnum<TEnum, DefaultValueAttribute>();
            // Unlike the string readers, this falls back only to def, so a member without the
            // attribute and no def gives null.
            return valueAttribute?.Value ?? def;
        }

        public static bool In<TEnum>(this TEnum type, params TEnum[] types)
            where TEnum : struct
        {
            return types.Contains(type);
        }

        public static string ToValue<TEnum>(this TEnum type)
            where TEnum : struct
        {
            return type.ToString();
        }

        public static TEnum ToValueType<TEnum>(this string value)
            where TEnum : struct
        {
            // TryParse ignores case and also accepts numeric strings; when parsing fails, ret is
            // the enum's zero value.
            Enum.TryParse(value, true, out TEnum ret);
            return ret;
        }

        public static TEnum? ToValueTypeNull<TEnum>(this string value)
            where TEnum : struct
        {
            var efetiv = Enum.TryParse(value, true, out TEnum ret);
            // Returns null instead of the zero value, so callers can tell a failed parse from a
            // real zero member.
            return efetiv ? ret : (TEnum?)null;
        }
    }
}
