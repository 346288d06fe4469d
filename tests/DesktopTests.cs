using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class DesktopTests
    {
        [Fact]
        public void AbreOHtmlLocalPeloProgramaDoSistema()
        {
            var registro = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "navegador-aberto.txt");
            var arquivo = PdfImpresso.Executar("HTMLWEBBROWSER", "abrirLocal", "<conteudo>&lt;html&gt;&lt;body&gt;Pedido 42&lt;/body&gt;&lt;/html&gt;</conteudo>").Retorno;
            Assert.StartsWith(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Html"), arquivo);
            Assert.Equal("<html><body>Pedido 42</body></html>", File.ReadAllText(arquivo));
            for (var espera = 0; espera < 50 && !(File.Exists(registro) && File.ReadAllText(registro).Contains(arquivo)); espera++) System.Threading.Thread.Sleep(100);
            Assert.Equal(arquivo, File.ReadAllLines(registro).Last());
        }

        [Fact]
        public void ExecutaOComandoEFalhaSemEle()
        {
            var saida = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Assert.Equal("True", PdfImpresso.Executar("CONSOLE", "exeComando", $"<comando>sh</comando><argumento>-c</argumento><argumento>'echo feito &gt; {saida}'</argumento><isAguardarFim>true</isAguardarFim>").Retorno);
            Assert.Equal("feito\n", File.ReadAllText(saida));

            Assert.Equal("Informe o comando", Assert.Throws<TargetInvocationException>(() => PdfImpresso.Executar("CONSOLE", "exeComando", "<argumento>x</argumento>")).InnerException.Message);
            Assert.IsAssignableFrom<System.ComponentModel.Win32Exception>(Assert.Throws<TargetInvocationException>(() => PdfImpresso.Executar("CONSOLE", "exeComando", "<comando>comando-que-nao-existe</comando>")).InnerException);
        }

        [Fact]
        public void ImprimeORichTextEORelatorioNaImpressora()
        {
            const string rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Courier New;}}\f0\fs24 Primeiro paragrafo do termo.\par Segundo paragrafo, assinado.\par}";
            var pagina = PdfImpresso.Paginas(() => PdfImpresso.Executar("RICHTEXTBOX", "imprimirRichText", $"<impressora><nome>PDF</nome></impressora><conteudo><![CDATA[{rtf}]]></conteudo>"))[0];
            Assert.Contains("Primeiro paragrafo do termo.", pagina);
            Assert.Contains("Segundo paragrafo, assinado.", pagina);

            pagina = PdfImpresso.Paginas(() => PdfImpresso.Executar("REPORT", "imprimirReport", "<conteudo>RELATORIO DE VENDAS\nCaixa 1    R$ 120,00\nCaixa 2    R$  80,50</conteudo>"))[0];
            Assert.Contains("RELATORIO DE VENDAS", pagina);
            Assert.Contains("Caixa 2", pagina);

            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, "Fechamento do dia\nTotal R$ 200,50");
            pagina = PdfImpresso.Paginas(() => PdfImpresso.Executar("REPORT", "imprimirReport", $"<impressora><arquivo>{arquivo}</arquivo></impressora>"))[0];
            Assert.Contains("Total R$ 200,50", pagina);
        }

        [Fact]
        public void CadaAcaoDoFastReportResponde()
        {
            foreach (var acao in new[] { "consultarStatusOperacional", "enviarDadosVenda", "enviarDadosCancelamento", "inutilizarDocumento", "consultarDocumento", "imprimirDanfe", "imprimirDanfeCancelamento" })
                Assert.Equal("executado", PdfImpresso.Executar("FASTREPORT", acao, "<empresa><CNPJ>61099008000141</CNPJ></empresa><impressora><nome>PDF</nome></impressora>").TipoMensagem);
            Assert.Equal("impressao efetuada com sucesso", PdfImpresso.Executar("fastreport", "imprimirDanfe", null).Retorno);
        }
    }
}
