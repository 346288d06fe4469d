/*
 * Shorthand tests for each ProcessarTipo state. ProcessoUtil uses them to pick pending items, wait
 * on running ones and skip finished ones.
 */
namespace MeuFrameWork.CrossCutting {
    public static class ProcessarTipoExtensions {
        public static bool IsNaoIniciado(this ProcessarTipo tipo) => tipo.In(ProcessarTipo.NaoIniciado);
        public static bool IsIniciado(this ProcessarTipo tipo) => tipo.In(ProcessarTipo.Iniciado);
        public static bool IsFinalizado(this ProcessarTipo tipo) => tipo.In(ProcessarTipo.Finalizado);
    }
}
