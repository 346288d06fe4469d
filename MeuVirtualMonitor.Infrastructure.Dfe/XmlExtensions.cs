/*
 * Reads values from XML text by plain substring search rather than parsing. GetValueTag returns
 * the text between the first start marker and the next end marker after it. The element and
 * attribute helpers try several marker shapes in turn and return the first match, or null. The Inc
 * variants keep both markers in the result, and only the first occurrence is ever found.
 */
using System;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public static class XmlExtensions
    {
        public static string GetValueXml(this string xml, string cod, bool inc = false)
        {
            // Element content is tried first; attribute values are searched only when no element
            // of that name matches.
            return xml.GetValueElm(cod, inc) ?? xml.GetValueAtr(cod, inc);
        }

        public static string GetValueXmlInc(this string xml, string cod) => xml.GetValueXml(cod, true);

        public static string GetValueElm(this string xml, string cod, bool inc = false)
        {
            // Tries the plain opening tag, then an opening tag with attributes, then a
            // self-closing tag. For an element with attributes and inc false, the result begins
            // with its attribute text.
            return xml.GetValueTag($"<{cod}>", $"</{cod}>", inc) ?? 
                xml.GetValueTag($"<{cod} ", $"</{cod}>", inc) ?? 
                xml.GetValueTag($"<{cod} ", "/>", inc);
        }

        public static string GetValueElmInc(this string xml, string cod) => xml.GetValueElm(cod, true);

        public static string GetValueAtr(this string xml, string cod, bool inc = false)
        {
            // The value ends at its closing quote, the first quote after the opening one.
            return xml.GetValueTag($" {cod}=\"", "\"", inc);
        }

        public static string GetValueAtrInc(this string xml, string cod) => xml.GetValueAtr(cod, true);

        public static string GetValueTag(this string xml, string ini, string fin, bool inc = false)
        {
            // Example: in "<a>5</a>" with markers "<a>" and "</a>", iIni moves from 0 to 3, the
            // rest is "5</a>", iFin is 1, and the result is "5". With inc set, iIni stays 0, iFin
            // becomes 4+4 = 8, and the result is the whole "<a>5</a>".
            int iIni = xml.IndexOf(ini);

            if (iIni < 0)
                return null;

            if (!inc)
                iIni = iIni + ini.Length;

            string resto = xml.Substring(iIni);

            // The end marker is searched only after the start position, so an earlier occurrence
            // of fin is ignored.
            int iFin = resto.IndexOf(fin);
            if (iFin < 0)
                return null;

            if (inc)
                iFin = iFin + fin.Length;

            return resto.Substring(0, iFin);
        }
    }
}
