/*
 * Shows a ProgressBarHelper for worker; any argument that is not an IProgressBarWorker gets the
 * default worker. Always returns true.
 */
namespace MeuFrameWork.CrossCutting
{
    public static class ProgressBarHelperExtensions
    {
        public static object Executar(object worker)
        {
            var progressBarHelper = new ProgressBarHelper(worker as IProgressBarWorker);
            progressBarHelper.Show();
            return true;
        }
    }
}
