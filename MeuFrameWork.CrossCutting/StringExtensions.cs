/*
 * Parses, trims and slices strings. Number parsing returns null instead of throwing on bad input.
 * Integers follow the current culture, double and decimal always use Brazilian formatting, and
 * dates use the formats attached to a DataHoraTipo member.
 */
using System;
using System.Globalization;

namespace MeuFrameWork.CrossCutting
{
    public static class StringExtensions
    {
        /// <summary>
        /// Retorna o primeiro dos valores que não esteja vazio
        /// </summary>
        /// <param name="valores">Valores para fazer a busca</param>
        public static string Coalesce(this string str, params string[] valores)
        {
            // Values made only of whitespace are skipped like empty ones; null comes back when
            // every value is blank.
            foreach (var valor in valores)
                if (!string.IsNullOrWhiteSpace(valor))
                    return valor;

            return null;
        }

        public static string PriMaiuscula(this string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            // Only the first character changes, using the current culture's casing rules.
            return value.Substring(0, 1).ToUpper() + value.Substring(1);
        }

        public static string PriMinuscula(this string value)
        {
            if (string.IsNullOrEmpty(value)) return value;

            return value.Substring(0, 1).ToLower() + value.Substring(1);
        }

        public static bool IsEmpty(this string value) => string.IsNullOrWhiteSpace(value);

        public static bool NotEmpty(this string value) => !string.IsNullOrWhiteSpace(value);

        /// <summary>
        /// Any non-string value, even a non-null number, counts as empty because the as cast yields
        /// null.
        /// </summary>
        public static bool NotEmptyToString(this object value) => !string.IsNullOrWhiteSpace(value as string);

        public static string IfNull(this string value, string valueNull) => value.NotEmpty() ? value : valueNull;

        public static DateTime? ObterDataHora(this string str, DataHoraTipo? tipoPar = null)
        {
            // Without a tipo, the DDMMYYYYComBarras member supplies the formats. Text is parsed
            // with the invariant culture and must match one format exactly, so surrounding spaces
            // make it fail.
            var tipo = tipoPar ?? DataHoraTipo.DDMMYYYYComBarras;
            var formats = tipo.GetFormats();
            var efetiv = DateTime.TryParseExact(str, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result);
            return efetiv ? result : (DateTime?)null;
        }

        public static int? ObterInteiro(this string entrada)
        {
            // Integer style allows a sign and surrounding whitespace but no group separators or
            // decimals, so "1.000" fails; overflow also gives null.
            var efetiv = int.TryParse(entrada,
                                        NumberStyles.Integer,
                                        CultureInfo.CurrentCulture,
                                        out var result);
            return efetiv ? result : (int?)null;
        }

        public static uint? ObterUInteiro(this string entrada)
        {
            var efetiv = uint.TryParse(entrada,
                                        NumberStyles.Integer,
                                        CultureInfo.CurrentCulture,
                                        out var result);
            return efetiv ? result : (uint?)null;
        }

        public static long? ObterLInteiro(this string entrada)
        {
            var efetiv = long.TryParse(entrada,
                                            NumberStyles.Integer,
                                            CultureInfo.CurrentCulture,
                                            out var result);
            return efetiv ? result : (long?)null;
        }

        public static double? ObterDouble(this string entrada)
        {
            // Currency style with pt-BR reads a dot as the thousands separator and a comma as the
            // decimal point, so "1.234,56" gives 1234.56.
            var efetiv = double.TryParse(entrada,
                                            NumberStyles.Currency,
                                            CultureInfo.GetCultureInfo("pt-BR"),
                                            out var resultado);
            return efetiv ? resultado : (double?)null;
        }

        public static decimal? ObterDecimal(this string entrada)
        {
            var efetiv = decimal.TryParse(entrada,
                                              NumberStyles.Currency,
                                              CultureInfo.GetCultureInfo("pt-BR"),
                                              out var resultado);
            return efetiv ? resultado : (decimal?)null;
        }
        public static string LeftStr(this string value, string subValue, bool isLastIndex = false, bool isInclude = false)
        {
            if (string.IsNullOrWhiteSpace(value) ||
                string.IsNullOrWhiteSpace(subValue))
                return value;

            var position = isLastIndex ? value.LastIndexOf(subValue) : value.IndexOf(subValue);
            // Returns the text before the first occurrence, or the last one with isLastIndex, and
            // appends subValue when isInclude is set. For example, "a/b/c" with "/" gives "a", or
            // "a/b" from the last occurrence. A missing subValue gives null, while blank input
            // returns value unchanged.
            return position > -1 ? value.Substring(0, position) + (isInclude ? subValue : null) : null;
        }

        public static string RightStr(this string value, string subValue, bool isLastIndex = false, bool isInclude = false)
        {
            if (string.IsNullOrWhiteSpace(value) ||
                string.IsNullOrWhiteSpace(subValue))
                return value;

            var position = isLastIndex ? value.LastIndexOf(subValue) : value.IndexOf(subValue);
            // Mirrors LeftStr but takes the text after the occurrence: "a/b/c" with "/" gives
            // "b/c", or "c" from the last occurrence. isInclude puts subValue in front.
            return position > -1 ? (isInclude ? subValue : null) + value.Substring(position + subValue.Length) : null;
        }

        public static string AllTrim(this string value)
        {
            if (value == null)
                return value;

            // Repeats until no double space remains, so runs of any length shrink to one space;
            // tabs inside the text stay.
            while (value.Contains("  "))
                value = value.Replace("  ", " ");

            return value.Trim();
        }
    }
}
