/*
 * Swaps two control characters for brace tokens and back, so text can carry them in printable
 * form. UnifaceEncode and UnifaceDecode walk the same _lista table in opposite directions.
 */
using System.Collections.Generic;

namespace MeuFrameWork.CrossCutting {
    public static class UnifaceExtensions {
        public static string UnifaceEncode(this string value)
        {
            if (value == null) return null;

            foreach (var item in _lista)
                value = value.Replace(item.Key, item.Value);

            return value;
        }

        public static string UnifaceDecode(this string value)
        {
            if (value == null) return null;

            foreach (var item in _lista)
                value = value.Replace(item.Value, item.Key);

            return value;
        }

        /// <summary>
        /// Key is the raw character and Value its token, so decoding simply reverses each pair.
        /// </summary>
        private readonly static Dictionary<string, string> _lista = new Dictionary<string, string>() {
            { "\x1b", "{u001b}" },
            { "\x02", "{u0002}" }
        };
    }
}
