using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MeuFrameWork.CrossCutting;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class ProcessoTests
    {
        [Fact]
        public void ProcessaEmOndasDeThreadsEDevolveNaOrdem()
        {
            var sequencias = new List<int>();
            var resultado = new ProcessoUtil<int, string>().Processar(Enumerable.Range(1, 7).ToList(), (item, sequencia) =>
            {
                lock (sequencias) sequencias.Add(sequencia);
                if (item == 5) throw new InvalidOperationException("item cinco");
                return "r" + item;
            });

            Assert.Equal(new[] { "r1", "r2", "r3", "r4", null, "r6", "r7" }, resultado);
            // QtdeThread is 3 in the settings: waves of 3, 3 and 1 items, slots 0 to 2.
            Assert.Equal(new[] { 0, 0, 0, 1, 1, 2, 2 }, sequencias.OrderBy(x => x));
            Assert.Contains(LoggerMem.GetMensagens(), m => m.Contains("Erro processando thread... 5"));
        }

        class Trabalho : ProgressBarWorker
        {
            public List<int> Passos = new List<int>();
            public Trabalho(bool mensagens = true) { _isMessage = mensagens; }
            public override void DoWork()
            {
                for (var i = 1; i <= 3; i++)
                {
                    Passos.Add(i);
                    OnProgressChanged(3, i, "passo " + i);
                    Thread.Sleep(50);
                }
                OnHardWorkDone();
            }
        }

        [Fact]
        public void MostraAJanelaDeProgressoEnquantoOTrabalhoCorre()
        {
            var trabalho = new Trabalho();
            var alterados = 0;
            trabalho.ProgressChanged += (o, e) => alterados++;
            Assert.Equal(true, ProgressBarHelperExtensions.Executar(trabalho));
            Assert.Equal(new[] { 1, 2, 3 }, trabalho.Passos);
            Assert.Equal(3, alterados);

            // With the message setting off no progress is shown, but the window still closes at the end.
            var calado = new Trabalho(false);
            Assert.Equal(true, ProgressBarHelperExtensions.Executar(calado));
            Assert.Equal(new[] { 1, 2, 3 }, calado.Passos);
            Assert.True(SpinWait.SpinUntil(() => !Application.OpenForms.OfType<ProgressBarForm>().Any(), 5000));

            using (var form = new ProgressBarForm())
            {
                form.Show();
                form.UpdateProgress(3, 2, "passo 2");
                Application.DoEvents();
                Assert.Equal("passo 2", form.Controls.OfType<Label>().Single().Text);
                Assert.Equal(2, form.Controls.OfType<ProgressBar>().Single().Value);
            }
        }
    }
}
