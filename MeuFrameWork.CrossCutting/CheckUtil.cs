/*
 * Argument guards that throw the matching ArgumentException subtype and return the checked value
 * where there is one.
 */
using System;

namespace MeuFrameWork.CrossCutting {
    public static class CheckUtil {
        /// <summary>
        /// Text made only of whitespace also counts as empty and throws ArgumentNullException.
        /// </summary>
        public static string NotEmpty(string value, string paramName)
        {
            if (string.IsNullOrWhiteSpace(value))
                throw new ArgumentNullException(paramName);

            return value;
        }

        public static T NotNull<T>(T value, string paramName)
        {
            if (value == null)
                throw new ArgumentNullException(paramName);

            return value;
        }

        /// <summary>
        /// Throws when condition is true, so pass the failure case, e.g. That(count &lt; 0, ...).
        /// </summary>
        public static void That(bool condition, string paramName, string message)
        {
            if (condition)
                throw new ArgumentOutOfRangeException(paramName, message);
        }

        public static void That(Func<bool> predicate, string paramName, string message)
        {
            if (predicate())
                throw new ArgumentOutOfRangeException(paramName, message);
        }
    }
}
