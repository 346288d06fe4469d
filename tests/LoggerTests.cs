using System;
using System.IO;
using System.Linq;
using MeuFrameWork.CrossCutting;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void GravaNoArquivoDoDiaNaMemoriaENoConsoleConformeAsConfiguracoes()
        {
            var console = new StringWriter();
            var saida = Console.Out;
            Console.SetOut(console);
            try
            {
                Logger.Info("mensagem de informacao");
                Logger.Debug("mensagem de debug");
                ExcecaoUtil.ThatEx(() => throw new InvalidOperationException("falhou por dentro"), "erro capturado");
            }
            finally { Console.SetOut(saida); }

            Assert.EndsWith(Path.Combine("Log", $"logging.{DateTime.Now:yyyy-MM-dd}.xml"), Logger.Caminho);
            var arquivo = File.ReadAllText(Logger.Caminho);
            Assert.Contains("<tipo>Info</tipo>\r\n<metodo>GravaNoArquivoDoDiaNaMemoriaENoConsoleConformeAsConfiguracoes</metodo>\r\n<mensagem>mensagem de informacao</mensagem>", arquivo);
            Assert.Contains("<mensagem>erro capturado</mensagem>", arquivo);
            Assert.Contains("<exception>falhou por dentro", arquivo);

            // Debug is off in the settings, so no output receives it.
            Assert.DoesNotContain("mensagem de debug", arquivo);
            var memoria = LoggerMem.GetMensagens();
            Assert.Contains(memoria, m => m.Contains("Tipo: Erro / Metodo: GravaNoArquivoDoDiaNaMemoriaENoConsoleConformeAsConfiguracoes / Mensagem: erro capturado"));
            Assert.DoesNotContain(memoria, m => m.Contains("mensagem de debug"));
            Assert.Contains("Tipo: Info", console.ToString());
        }
    }
}
