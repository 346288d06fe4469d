/*
 * Guards that return their input so they can be used inline. A null or whitespace string, or an
 * int of zero or less, throws an Exception carrying mensagem.
 */
using System;

namespace MeuFrameWork.CrossCutting {
    public static class ValidacaoExtensions {
        public static string Validar(this string value, string mensagem)
        {
            if (string.IsNullOrWhiteSpace(value))
                throw new Exception(mensagem);

            return value;
        }

        public static int Validar(this int value, string mensagem)
        {
            if (value <= 0)
                throw new Exception(mensagem);

            return value;
        }
    }
}
