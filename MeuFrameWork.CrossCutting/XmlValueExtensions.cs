/*
 * Edits flat XML as plain text, without a parser. GetItemXml reads between the first opening and
 * closing tag, PutItemXml appends a tag, and DelItemXml removes a tag it rebuilds from GetItemXml.
 */
namespace MeuFrameWork.CrossCutting {
    public static class XmlValueExtensions {
        public static string DelItemXml(this string xml, string cod, string val)
        {
            string valorTag = $"<{cod}>{xml.GetItemXml(cod)}</{cod}>";
            // The tag is removed only when val contains the rebuilt tag text; otherwise xml comes
            // back unchanged.
            return val.Contains(valorTag) ? xml.Replace(valorTag, "") : xml;
        }

        /// <summary>
        /// Returns an empty string when either tag is missing, and with repeated tags only the
        /// first counts, so "&lt;a&gt;1&lt;/a&gt;&lt;a&gt;2&lt;/a&gt;" yields "1".
        /// </summary>
        public static string GetItemXml(this string xml, string cod)
        {
            var valorTag = $"<{cod}>";
            var inicioTag = xml.IndexOf(valorTag);

            if (inicioTag > -1)
            {
                string restoXml = xml.Substring(inicioTag + valorTag.Length);
                valorTag = $"</{cod}>";
                var fimTag = restoXml.IndexOf(valorTag);

                if (fimTag > -1)
                {
                    return restoXml.Substring(0, fimTag);
                }
            }

            return string.Empty;
        }

        public static string PutItemXml(this string xml, string cod, string val)
        {
            xml += $"<{cod}>{val}</{cod}>";
            return xml;
        }
    }
}
