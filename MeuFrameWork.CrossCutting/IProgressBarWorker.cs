/*
 * A piece of work that ProgressBarHelper runs, reporting its progress and its end through events.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public interface IProgressBarWorker
    {
        event EventHandler<ProgressBarWorkerEventArgs> ProgressChanged;
        event EventHandler HardWorkDone;
        void DoWork();
    }
}
