/*
 * Default worker whose DoWork burns CPU in 100 steps, reporting step i of 100 with a fixed
 * message, then signals completion. Progress is raised only when the setting read through
 * SistemaTipo.IsMessageThread at construction is true; completion is always raised.
 * Subclasses override DoWork and call the protected On methods to report.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class ProgressBarWorker : IProgressBarWorker
    {
        public event EventHandler<ProgressBarWorkerEventArgs> ProgressChanged;
        public event EventHandler HardWorkDone;
        protected bool _isMessage;

        public ProgressBarWorker()
        {
            _isMessage = SistemaTipo.IsMessageThread.GetConfigBool();
        }

        public virtual void DoWork()
        {
            for (int i = 1, total = 100; i <= total; i++)
            {
                for (var j = 1; j <= 500000; j++)
                    Math.Pow(i, j);

                OnProgressChanged(total, i, "Processando...");
            }

            OnHardWorkDone();
        }

        protected void OnProgressChanged(int total, int progress, string message)
        {
            if (!_isMessage) return;
            if (ProgressChanged != null) 
                ProgressChanged(this, new ProgressBarWorkerEventArgs(total, progress, message));
        }

        protected void OnHardWorkDone()
        {
            if (HardWorkDone != null) 
                HardWorkDone(this, EventArgs.Empty);
        }
    }
}
