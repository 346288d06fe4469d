/*
 * Shows a progress window while a worker runs, using the default ProgressBarWorker when none is
 * given. On Load the invisible host form hides itself. A second thread shows ProgressBarForm and
 * pumps messages until the done flag is set. The worker's events move the bar and set that flag,
 * and then the host shows again. DoWork runs on the Load thread, so Load returns only after the
 * work ends.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace MeuFrameWork.CrossCutting
{
    public class ProgressBarHelper : Form
    {
        IProgressBarWorker _worker;
        ProgressBarForm _form;

        public ProgressBarHelper(IProgressBarWorker worker)
        {
            InitializeComponent();
            _worker = worker ?? new ProgressBarWorker();
            _form = new ProgressBarForm();
            this.Load += new EventHandler(_Load);
        }

        void _Load(object sender, EventArgs e)
        {
            this.Hide();
            Thread thread = new Thread(ShowProgressBar); thread.Start();
            _worker.ProgressChanged += (o, e) => _form.UpdateProgress(e.Total, e.Progress, e.Message);            
            _worker.HardWorkDone += (o, e) => { done = true; this.Show(); };            
            _worker.DoWork();
        }

        bool done = false;         
        void ShowProgressBar()
        {            
            _form.Show();
            while (!done)
                Application.DoEvents(); 
            _form.Close();            
            _form.Dispose();
        }

        void InitializeComponent()
        {
            this.SuspendLayout(); this.ClientSize = new System.Drawing.Size(0, 0);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ProgressBarHelper";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.Manual; this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
