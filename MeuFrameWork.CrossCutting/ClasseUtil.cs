/*
 * Runs one of two actions depending on a condition, and skips the chosen action when it is null.
 */
using System;

namespace MeuFrameWork.CrossCutting {
    public static class ClasseUtil {
        public static void That(bool value, Action action, Action actionElse = null)
        {
            var actionDoIt = value ? action : actionElse;

            if (actionDoIt == null)
                return;

            actionDoIt();
        }

        public static void That<T>(T value, Action<T> action, Action actionElse = null)
        {
            // Branches on value.NotNull() and hands the value to action.
            That(value.NotNull(), () => action?.Invoke(value), actionElse);
        }
    }
}
