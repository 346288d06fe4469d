/*
 * A progress display that ProcessoUtil drives while it works: start with the total, update with
 * the items done, stop at the end. The framework's caller registers one; without it nothing is
 * shown.
 */
namespace MeuFrameWork.CrossCutting
{
    public interface IProgressBar
    {
        void Start(int total);
        void Update(int total, int current);
        void Stop();
    }
}
