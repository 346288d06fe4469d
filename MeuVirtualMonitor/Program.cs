using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Domain.Services;
using MeuVirtualMonitor.Domain.Types;

namespace MeuVirtualMonitor
{
    /// <summary>
    /// Polls the Requisicoes folder beside the program: each request file is read (and deleted),
    /// run, and its resposta written to its arquivoResposta, relative to the program's folder
    /// unless rooted. The status file is refreshed on every cycle.
    /// </summary>
    public class MonitorRequisicoes
    {
        private const int _intervalo = 500;

        private readonly IRequisicaoAppService _requisicaoAppService = BaseResolver.Resolve<IRequisicaoAppService>();
        private readonly IStatusAppService _statusAppService = BaseResolver.Resolve<IStatusAppService>();
        private volatile bool _ativo;

        public string Pasta { get; } = CaminhoPadrao.GetPathSubPasta("Requisicoes", null, true);

        public void Executar()
        {
            _ativo = true;
            while (_ativo)
            {
                _statusAppService.StartOrUpdate();
                Processar();
                Thread.Sleep(_intervalo);
            }
            _statusAppService.Stop();
        }

        public void Parar() => _ativo = false;

        public void Processar()
        {
            foreach (var arquivo in Directory.GetFiles(Pasta).OrderBy(File.GetLastWriteTime))
            {
                try
                {
                    ProcessarArquivo(arquivo);
                }
                catch (Exception ex)
                {
                    Logger.Erro(ex.Message + " / " + Path.GetFileName(arquivo), ex: ex);
                }
            }
        }

        private void ProcessarArquivo(string arquivo)
        {
            var requisicao = arquivo.GetRequisicao();
            string resposta;
            try
            {
                resposta = _requisicaoAppService.Executar(requisicao) as string;
            }
            catch (Exception ex)
            {
                var erro = (ex as TargetInvocationException)?.InnerException ?? ex;
                Logger.Erro(erro.Message, ex: erro);
                resposta = RespostaTipo.Erro.GetResposta(erro.Message, requisicao: requisicao);
            }
            ArquivoDiretorio.GravarArquivo(CaminhoPadrao.GetPathSubPasta(null, requisicao.ArquivoResposta), resposta);
        }
    }

    public static class Program
    {
        public static void Main()
        {
            var monitor = new MonitorRequisicoes();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                monitor.Parar();
            };
            Logger.Info("Monitor ativo, requisicoes em " + monitor.Pasta);
            monitor.Executar();
        }
    }
}
