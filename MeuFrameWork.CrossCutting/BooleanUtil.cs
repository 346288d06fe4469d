/*
 * Converts bools to and from the one-letter flags T and F, passing null through for the nullable
 * forms.
 */
using System;

namespace MeuFrameWork.CrossCutting {
    public static class BooleanUtil {
        private const String _false = "F";
        private const String _true = "T";
        private const String _trueEquals = "true";

        public static string BoolToStr(this bool value) => value ? _true : _false;
        public static string BoolToStrNull(this bool? value) => value != null ? value.GetValueOrDefault().BoolToStr() : null;
        /// <summary>
        /// The match is exact and case-sensitive: only "T" is true, so "t" or "F" give false.
        /// </summary>
        public static bool StrToBool(this string value) => _true.Equals(value);
        public static bool? StrToBoolNull(this string value) => value != null ? (bool?)value.StrToBool() : null;
        /// <summary>
        /// Only the exact string "true" passes; a boxed bool true returns false.
        /// </summary>
        public static bool IsTrue(this object value) => _trueEquals.Equals(value);
    }
}
