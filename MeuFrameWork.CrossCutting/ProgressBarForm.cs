/*
 * The progress window: a message above a bar. UpdateProgress may be called from another thread,
 * so it hands the change to the window's own thread once its handle exists.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MeuFrameWork.CrossCutting
{
    public class ProgressBarForm : Form
    {
        private readonly Label _label;
        private readonly ProgressBar _progressBar;

        public ProgressBarForm()
        {
            _label = new Label { Location = new Point(12, 9), Size = new Size(360, 20) };
            _progressBar = new ProgressBar { Location = new Point(12, 32), Size = new Size(360, 23) };
            ClientSize = new Size(384, 67);
            Controls.Add(_label);
            Controls.Add(_progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Processando";
        }

        public void UpdateProgress(int total, int progress, string message)
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => UpdateProgress(total, progress, message)));
                return;
            }
            _progressBar.Maximum = total;
            _progressBar.Value = progress;
            _label.Text = message;
        }
    }
}
