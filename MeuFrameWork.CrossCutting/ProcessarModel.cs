/*
 * Pairs one input item with its scheduling state, slot number and result for ProcessoUtil.
 * Sequencia stays -2 until a thread slot is assigned, and SetResult also marks the item
 * Finalizado.
 */
namespace MeuFrameWork.CrossCutting {
    public class ProcessarModel<TModel, TResult> : IProcessarModel {
        public ProcessarTipo Tipo { get; set; }
        public TModel Model { get; private set; }

        public int Sequencia { get; set; }
        public TResult Result { get; set; }

        public ProcessarModel(TModel model)
        {
            Model = model;
            Sequencia = -2;
        }

        public void SetResult(TResult result)
        {
            Result = result;
            Tipo = ProcessarTipo.Finalizado;
        }
    }
}
