/*
 * Logs a text as an error, the same as Logger.Erro, written as a call on the text itself.
 */
using System;
using System.Runtime.CompilerServices;

namespace MeuFrameWork.CrossCutting
{
    public static class LoggerExtensions
    {
        public static void Erro(this string mensagem, [CallerMemberName] string metodo = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int line = 0, Exception ex = null)
        {
            Logger.Erro(mensagem, metodo, filePath, line, ex);
        }
    }
}
