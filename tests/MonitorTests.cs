using System;
using System.IO;
using System.Linq;
using System.Threading;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Dtos;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Interfaces.Services.Nfce;
using MeuVirtualMonitor.Domain.Models;
using MeuVirtualMonitor.Domain.Services;
using MeuVirtualMonitor.Infrastructure.Data;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class MonitorTests
    {
        static readonly string _base = AppDomain.CurrentDomain.BaseDirectory;

        static string Dados(string arquivo) => File.ReadAllText(Path.Combine(_base, "Dados", arquivo));

        [Fact]
        public void IniciaMarcaAtivoEParaMarcandoInativo()
        {
            var monitor = new MonitorRequisicoes();
            var execucao = new Thread(monitor.Executar);
            execucao.Start();
            Thread.Sleep(300);
            var ativo = Dados("status.json").GetObjectFromJson<StatusModel>();
            monitor.Parar();
            execucao.Join();

            Assert.True(ativo.IsActive);
            Assert.True(DateTime.Now - ativo.LastProcessing.ObterDataHora(DataHoraTipo.DataHora).Value < TimeSpan.FromMinutes(1));
            Assert.False(Dados("status.json").GetObjectFromJson<StatusModel>().IsActive);
        }

        [Fact]
        public void RespondeCadaRequisicaoDaPastaESegueAposUmArquivoInvalido()
        {
            var monitor = new MonitorRequisicoes();
            var sufixo = Guid.NewGuid().ToString("N");
            string Requisicao(string acao, string parametros, string resposta) =>
                $"<requisicao><tipo>SAT</tipo><acao>{acao}</acao><parametros><![CDATA[{parametros}]]></parametros><arquivoResposta>{resposta}</arquivoResposta></requisicao>";
            const string satBase = "<empresa><CNPJ>61099008000141</CNPJ></empresa><configuracao><codigoAtivacao>123</codigoAtivacao><cnpjSoftwareHouse>16716114000172</cnpjSoftwareHouse><tipoAmbiente>2</tipoAmbiente></configuracao>";
            File.WriteAllText(Path.Combine(monitor.Pasta, "a-invalido.xml"), "isto nao e uma requisicao");
            File.WriteAllText(Path.Combine(monitor.Pasta, "b-acao.xml"), Requisicao("desconhecida", "", $"Respostas/acao-{sufixo}.xml"));
            File.WriteAllText(Path.Combine(monitor.Pasta, "b-tipo.xml"), Requisicao("consultarStatusOperacional", satBase, $"Respostas/tipo-{sufixo}.xml").Replace("<tipo>SAT</tipo>", "<tipo>NFCE</tipo>"));
            File.WriteAllText(Path.Combine(monitor.Pasta, "c-status.xml"), Requisicao("consultarStatusOperacional", satBase, $"Respostas/status-{sufixo}.xml"));
            File.WriteAllText(Path.Combine(monitor.Pasta, "d-erro.xml"), Requisicao("enviarDadosVenda", satBase + "<dadosVenda>x</dadosVenda>", Path.Combine(Path.GetTempPath(), $"erro-{sufixo}.xml")));

            monitor.Processar();

            Assert.Empty(Directory.GetFiles(monitor.Pasta));
            Assert.Contains(LoggerMem.GetMensagens(), m => m.Contains("Verificar layout ou caracter especial no conteudo da requisicao / a-invalido.xml"));
            Assert.Equal("<resposta><tipo>SAT</tipo><acao>desconhecida</acao><tipoMensagem>erro</tipoMensagem><mensagem>acao da requisicao nao configurada</mensagem></resposta>", File.ReadAllText(Path.Combine(_base, "Respostas", $"acao-{sufixo}.xml")));
            Assert.Equal("<resposta><tipo>NFCE</tipo><acao>consultarStatusOperacional</acao><tipoMensagem>erro</tipoMensagem><mensagem>tipo de requisicao nao configurada</mensagem></resposta>", File.ReadAllText(Path.Combine(_base, "Respostas", $"tipo-{sufixo}.xml")));
            Assert.Contains("<tipoMensagem>executado</tipoMensagem><retorno>&lt;numeroSessao&gt;", File.ReadAllText(Path.Combine(_base, "Respostas", $"status-{sufixo}.xml")));
            Assert.Contains("<tipoMensagem>erro</tipoMensagem><mensagem>dados da venda invalido</mensagem>", File.ReadAllText(Path.Combine(Path.GetTempPath(), $"erro-{sufixo}.xml")));
        }

        [Fact]
        public void CadastraImpressorasEResolveAFilaDaRequisicao()
        {
            var impressoras = BaseResolver.Resolve<IImpressoraAppService>();
            Assert.Equal("Informe a fila da impressora", Assert.Throws<Exception>(() => impressoras.SalvarImpressora(0, "PDF", null, null, null)).Message);
            Assert.Equal("Informe o nome da impressora", Assert.Throws<Exception>(() => impressoras.SalvarImpressora(7, " ", null, null, null)).Message);

            impressoras.SalvarImpressora(7, "PDF", "//servidor/pdf", "Etiquetas", "USB1");
            Assert.Equal("//servidor/pdf", impressoras.BuscarImpressoraPorFila(7).Compartilhamento);
            Assert.Contains(impressoras.GetImpressoras(), i => i.Fila == 7 && i.Porta == "USB1");
            Assert.Contains("{\"fila\":7,\"nome\":\"PDF\",\"compartilhamento\":\"//servidor/pdf\",\"descricao\":\"Etiquetas\",\"porta\":\"USB1\"}", Dados("printers.json"));
            Assert.Equal("PDF", new ImpressoraRepository().GetImpressoras().Single(i => i.Fila == 7).Nome);

            Assert.Equal("//servidor/pdf", new BasePrinterInModel { Fila = 7 }.GetPrinterShare());
            Assert.Equal("Outra", new BasePrinterInModel { Fila = 7, Nome = "Outra" }.GetPrinterName());
            Assert.Equal("PDF", new BasePrinterInModel { Fila = 99 }.GetPrinterName());

            impressoras.RemoverImpressora(7);
            Assert.Null(impressoras.GetNomeImpressoraFila(7));
            Assert.Equal("Impressora nao cadastrada", Assert.Throws<Exception>(() => impressoras.RemoverImpressora(7)).Message);
        }

        [Fact]
        public void GravaELeAsConfiguracoesDaNfceETermoLgpdEIntegracao()
        {
            var nfce = BaseResolver.Resolve<INfceConfigAppService>();
            nfce.AdicionarNfceConfig(new AdicionarNfceConfigDto.Envio { DetalheVendaNormal = "NaoImprimir", LayoutQrCode = "Lateral" });
            Assert.Equal("Lateral", new NfceRepository().BuscarConfigPadrao().LayoutQrCode);
            nfce.AdicionarNfceConfig(new AdicionarNfceConfigDto.Envio { DetalheVendaNormal = "UmaLinha", LayoutQrCode = "Abaixo" });
            Assert.Equal("UmaLinha", nfce.BuscarConfigPadrao().DetalheVendaNormal);

            // Nothing saved yet: the default printer, without the logo.
            File.Delete(Path.Combine(_base, "Dados", "termoLgpd.json"));
            var termo = BaseResolver.Resolve<ITermoLgpdAppService>();
            var padrao = termo.Carregar();
            Assert.Equal("PDF", padrao.Impressora);
            Assert.False(padrao.IsImprimirLogotipo);
            Assert.Equal("Informe uma impressora!", Assert.Throws<Exception>(() => termo.Salvar(new SalvarTermoLgpdModel())).Message);
            termo.Salvar(new SalvarTermoLgpdModel { Impressora = "Recepcao", IsImprimirLogotipo = true });
            Assert.True(new TermoLgpdRepository().Carregar().IsImprimirLogotipo);

            var integracao = BaseResolver.Resolve<IIntegrationAppService>();
            integracao.SetCodeAndStatus("pedido-42", "Started");
            Assert.StartsWith("{\"integration\":\"pedido-42\",\"statusPrinting\":\"Started\"", Dados("pedido-42.json"));
            integracao.SetStatus("Finished");
            Assert.StartsWith("{\"integration\":\"pedido-42\",\"statusPrinting\":\"Finished\"", Dados("pedido-42.json"));
        }
    }
}
