/*
 * The in-memory log output: keeps each message Logger sends to it, in order.
 */
using System.Collections.Generic;

namespace MeuFrameWork.CrossCutting
{
    public static class LoggerMem
    {
        private static readonly List<string> _mensagens = new List<string>();

        public static void AddMensagem(string mensagem)
        {
            lock (_mensagens) { _mensagens.Add(mensagem); }
        }

        public static string[] GetMensagens()
        {
            lock (_mensagens) { return _mensagens.ToArray(); }
        }
    }
}
