/*
 * Runs an action and hands any exception to Erro, together with message and the caller's name,
 * which is filled in automatically when metodo is omitted.
 */
using System;
using System.Runtime.CompilerServices;

namespace MeuFrameWork.CrossCutting {
    public static class ExcecaoUtil {
        public static void ThatEx(Action action, string message = null, [CallerMemberName] string metodo = null)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                message.Erro(metodo, ex: ex);
            }
        }
    }
}
