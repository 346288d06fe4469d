/*
 * Reads and writes environment variables of the current process; SetarValor sets a variable only
 * when it is still unset.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class VariavelAmbiente
    {
        public static void Setar(String nome, String valor)
        {
            Environment.SetEnvironmentVariable(nome, valor);
        }
        public static String Pegar(String nome)
        {
            return Environment.GetEnvironmentVariable(nome);
        }
        public static void SetarValor(String nome, String valor)
        {
            // The condition given to ClasseUtil.That requires a non-empty valor and a variable
            // that is currently empty.
            ClasseUtil.That(valor.NotEmpty() && Pegar(nome).IsEmpty(), () => Setar(nome, valor));
        }
    }
}
