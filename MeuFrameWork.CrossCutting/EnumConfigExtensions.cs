/*
 * Reads typed settings keyed by an enum member. The key is the member's XmlEnum name, or its plain
 * name when it has none, and the fallback comes from its DefaultValue attribute. Each getter
 * converts that default to its own type before passing it with the key to ConfigurationApp.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public static class EnumConfigExtensions
    {
        public static bool GetConfigBool<TEnum>(this TEnum value)
            where TEnum : struct
        {
            // Without a DefaultValue attribute the fallback is false; with one, the attribute
            // value goes through BooleanUtil.IsTrue.
            return ConfigurationApp.GetBool(value.GetXmlEnum(), BooleanUtil.IsTrue(value.GetDefaultValueEnum(false)));
        }

        public static DateTime GetConfigDate<TEnum>(this TEnum value)
            where TEnum : struct
        {
            // Without a DefaultValue attribute the fallback is default(DateTime), which ToDate
            // returns unchanged.
            return ConfigurationApp.GetDate(value.GetXmlEnum(), value.GetDefaultValueEnum(default(DateTime)).ToDate());
        }

        public static int GetConfigInt<TEnum>(this TEnum value)
            where TEnum : struct
        {
            return ConfigurationApp.GetInt(value.GetXmlEnum(), value.GetDefaultValueEnum(0).ToInt());
        }

        public static double GetConfigReal<TEnum>(this TEnum value)
            where TEnum : struct
        {
            return ConfigurationApp.GetReal(value.GetXmlEnum(), value.GetDefaultValueEnum(0d).ToReal());
        }

        public static string GetConfigStr<TEnum>(this TEnum value)
            where TEnum : struct
        {
            // Without the attribute GetDefaultValueEnum returns null, and Convert.ToString turns
            // that into an empty string.
            return ConfigurationApp.GetStr(value.GetXmlEnum(), value.GetDefaultValueEnum().ToStr());
        }
    }
}
