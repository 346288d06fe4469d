/*
 * Converts a DatabaseTipo to its member name and back.
 */
using System;

namespace MeuFrameWork.CrossCutting {
    public static class DatabaseTipoExtensions
    {
        public static string ToValue(this DatabaseTipo tipo) => tipo.ToString();
        public static DatabaseTipo ToDatabaseTipo(this string value)
        {
            // The TryParse result is ignored, so unknown text yields default(DatabaseTipo).
            Enum.TryParse(value, out DatabaseTipo valueEnum);
            return valueEnum;
        }
    }
}
