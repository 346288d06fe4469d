/*
 * Calls action for each integer from initial to final inclusive, and not at all when final is less
 * than initial.
 */
using System;

namespace MeuFrameWork.CrossCutting {
    public class LoopUtil {
        public static void For(int initial, int final, Action<int> action)
        {
            for (int i = initial; i <= final; i++)
                action(i);
        }
    }
}
