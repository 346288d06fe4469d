/*
 * The callback ProcessoUtil runs for each item, with the slot number of the thread running it.
 */
namespace MeuFrameWork.CrossCutting
{
    public delegate TResult OnProcessoUtil<TModel, TResult>(TModel model, int sequencia);
}
