/*
 * Carries one progress report from a worker to the progress form: total steps, steps done and a
 * message, all fixed at construction.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class ProgressBarWorkerEventArgs : EventArgs
    {
        public int Total { get; private set; }
        public int Progress { get; private set; }
        public string Message { get; private set; }

        public ProgressBarWorkerEventArgs(int total, int progress, string message)
        {
            this.Total = total;
            this.Progress = progress;
            this.Message = message;
        }
    }
}
