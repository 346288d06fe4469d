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
        public void ImprimeORichTextEORelatorioNaImpressoraSemPerderLinhas()
        {
            var paragrafos = Enumerable.Range(1, 100).Select(i => $"Paragrafo {i:000} do termo.").ToArray();
            var rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Courier New;}}\f0\fs24 " + string.Join(@"\par ", paragrafos) + @"\par}";
            TodasAsLinhasEmOrdem(paragrafos, PdfImpresso.Paginas(() => PdfImpresso.Executar("RICHTEXTBOX", "imprimirRichText", $"<impressora><nome>PDF</nome></impressora><conteudo><![CDATA[{rtf}]]></conteudo>"))[0]);

            var linhas = new[] { "RELATORIO DE VENDAS" }.Concat(Enumerable.Range(1, 150).Select(i => $"Venda {i:000}    R$ {i},50")).ToArray();
            TodasAsLinhasEmOrdem(linhas, PdfImpresso.Paginas(() => PdfImpresso.Executar("REPORT", "imprimirReport", $"<conteudo>{string.Join("\n", linhas)}</conteudo>"))[0]);

            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, "Fechamento do dia\nTotal R$ 200,50");
            TodasAsLinhasEmOrdem(new[] { "Fechamento do dia", "Total R$ 200,50" }, PdfImpresso.Paginas(() => PdfImpresso.Executar("REPORT", "imprimirReport", $"<impressora><arquivo>{arquivo}</arquivo></impressora>"))[0]);

            Assert.Equal("Informe o conteudo ou o arquivo do relatorio", Assert.Throws<TargetInvocationException>(() => PdfImpresso.Executar("REPORT", "imprimirReport", "")).InnerException.Message);
        }

        static void TodasAsLinhasEmOrdem(string[] esperadas, string paginas)
        {
            string Normalizar(string linha) => System.Text.RegularExpressions.Regex.Replace(linha, @"\s+", " ").Trim();
            Assert.Equal(esperadas.Select(Normalizar), paginas.Split('\n', '\f').Select(Normalizar).Where(linha => linha.Length > 0));
        }

        [Fact]
        public void CadaAcaoDoFastReportResponde()
        {
            foreach (var acao in new[] { "consultarStatusOperacional", "enviarDadosVenda", "enviarDadosCancelamento", "inutilizarDocumento", "consultarDocumento", "imprimirDanfe", "imprimirDanfeCancelamento" })
            {
                var resposta = PdfImpresso.Executar("FASTREPORT", acao, "<empresa><CNPJ>61099008000141</CNPJ></empresa><impressora><nome>PDF</nome></impressora>");
                Assert.Equal("executado", resposta.TipoMensagem);
                // Only the printing actions answer that they printed.
                Assert.Equal(acao.StartsWith("imprimir"), resposta.Retorno == "impressao efetuada com sucesso");
            }
            Assert.Equal("impressao efetuada com sucesso", PdfImpresso.Executar("fastreport", "imprimirDanfe", null).Retorno);
        }
    }
}
