using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Dtos;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Interfaces;
using MeuVirtualMonitor.Domain.Services;
using MeuVirtualMonitor.Infrastructure.CrossCutting.Arquivo;
using MeuVirtualMonitor.Infrastructure.Sat;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class SatTests
    {
        const string Empresa = "<empresa><CNPJ>61099008000141</CNPJ><IE>111111111111</IE><razaoSocial>Padaria Exemplo Ltda</razaoSocial><logradouro>Rua A</logradouro><nro>10</nro><cep>01001000</cep><tipoRegimeTributario>1</tipoRegimeTributario></empresa>";
        const string Configuracao = "<configuracao><codigoAtivacao>12345678</codigoAtivacao><codigoAssinaturaAplicativoComercial>SGR-SAT</codigoAssinaturaAplicativoComercial><satModelo>Tanca_TS1000</satModelo><cnpjSoftwareHouse>16716114000172</cnpjSoftwareHouse><numeroCaixa>1</numeroCaixa><tipoAmbiente>2</tipoAmbiente></configuracao>";
        const string Parametros = Empresa + Configuracao + "<impressora><nome>PDF</nome></impressora>";
        const string Venda = "<CFe><infCFe versaoDadosEnt=\"0.07\"><ide/><emit/><dest><CPF>12345678909</CPF></dest>"
            + "<det nItem=\"1\"><prod><cProd>1</cProd><xProd>Cafe coado</xProd><CFOP>5102</CFOP><uCom>UN</uCom><qCom>2.0000</qCom><vUnCom>3.50</vUnCom><indRegra>A</indRegra><vDesc>0.50</vDesc></prod></det>"
            + "<det nItem=\"2\"><prod><cProd>2</cProd><xProd>Pao de queijo</xProd><CFOP>5102</CFOP><uCom>UN</uCom><qCom>3.0000</qCom><vUnCom>0.75</vUnCom><indRegra>A</indRegra></prod></det>"
            + "<total/><pgto><MP><cMP>01</cMP><vMP>10.00</vMP></MP></pgto></infCFe></CFe>";

        static string Campo(string retorno, string campo) => retorno.GetItemXml(campo);

        static string Vender(string arquivo)
        {
            string retorno = null;
            var paginas = PdfImpresso.Paginas(() => retorno = PdfImpresso.Executar("SAT", "enviarDadosVenda", Parametros + $"<dadosVenda><![CDATA[{Venda}]]></dadosVenda>", arquivo).Retorno);
            Assert.Contains("TOTAL R$ 8.75", paginas[0]);
            return retorno;
        }

        [Fact]
        public void ConsultaOStatusOperacionalPelasTagsNomeadas()
        {
            var resposta = PdfImpresso.Executar("sat", "consultarStatusOperacional", Parametros);
            Assert.Equal("executado", resposta.TipoMensagem);
            Assert.Equal("10000", Campo(resposta.Retorno, "EEEEE"));
            Assert.Equal("900004019", Campo(resposta.Retorno, "NumeroSerie"));
            Assert.Equal("0", Campo(resposta.Retorno, "EstadoOperacao"));
            Assert.Equal("bG9n", System.Xml.Linq.XElement.Parse("<r>" + SatMetodo.ExtrairLogs.GetRetornoMetodo("1|10000|ok|||bG9n") + "</r>").Element("arquivoLogBase64").Value);

            // A fresh service for a state that does not use the communicator.
            var semComunicador = new SatAppService(BaseResolver.Resolve<ISatRepository>());
            var erro = Assert.Throws<Exception>(() => semComunicador.ConsultarStatusOperacional(Parametros + "<isUtilizaComunicador>false</isUtilizaComunicador>"));
            Assert.Equal("estado nao utiliza o comunicador", erro.Message);
        }

        [Fact]
        public void VendeImprimeGravaAIntegracaoENaoEnviaDuasVezes()
        {
            var arquivo = "venda-" + Guid.NewGuid().ToString("N");
            var retorno = Vender(arquivo + ".xml");
            Assert.Equal("06000", Campo(retorno, "EEEEE"));
            Assert.Equal("Emitido com sucesso + conteudo notas.", Campo(retorno, "mensagem"));
            var chave = Campo(retorno, "chaveConsulta");
            Assert.Equal(47, chave.Length);
            Assert.Equal("8.75", Campo(retorno, "valorTotalCFe"));

            var integracao = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Integracao", arquivo + ".Venda.json");
            Assert.Contains(chave, File.ReadAllText(integracao));

            // The same answer file again: not sent, answered and printed from the integration file.
            Assert.Equal(retorno, Vender(arquivo + ".xml"));
            var status = PdfImpresso.Executar("SAT", "consultarStatusOperacional", Parametros).Retorno;
            Assert.Equal(chave.Substring(3), Campo(status, "UltimoCFeEmitido"));

            var erro = Assert.Throws<TargetInvocationException>(() => PdfImpresso.Executar("SAT", "enviarDadosVenda", Parametros + "<dadosVenda>nao e xml</dadosVenda>", "venda-invalida.xml"));
            Assert.Equal("dados da venda invalido", erro.InnerException.Message);
        }

        [Fact]
        public void CancelaAUltimaVendaImprimeEGravaAIntegracao()
        {
            var chave = Campo(Vender("venda-" + Guid.NewGuid().ToString("N") + ".xml"), "chaveConsulta");
            var arquivo = "cancelamento-" + Guid.NewGuid().ToString("N");
            var cancelamento = $"<CFeCanc><infCFe chCanc=\"{chave}\"><ide/><emit/><dest/><total/><infAdic/></infCFe></CFeCanc>";
            string retorno = null;
            var pagina = PdfImpresso.Paginas(() => retorno = PdfImpresso.Executar("SAT", "cancelarUltimaVenda", Parametros + $"<dadosCancelamento><![CDATA[{cancelamento}]]></dadosCancelamento>", arquivo + ".xml").Retorno)[0];

            Assert.Equal("07000", Campo(retorno, "EEEEE"));
            Assert.Contains("CANCELAMENTO", pagina);
            Assert.Contains("Padaria Exemplo Ltda", pagina);
            Assert.Contains("TOTAL R$ 8.75", pagina);
            Assert.Contains(chave.Substring(3, 4), pagina);
            Assert.Contains(Campo(retorno, "chaveConsulta").Substring(3), File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Integracao", arquivo + ".Cancelamento.json")));

            // The sale is cancelled already: the device refuses every retry, and its answer comes back.
            var recusa = PdfImpresso.Executar("SAT", "cancelarUltimaVenda", Parametros + "<isImprimirDanfe>false</isImprimirDanfe>" + $"<dadosCancelamento><![CDATA[{cancelamento}]]></dadosCancelamento>", "cancelamento-recusado-" + Guid.NewGuid().ToString("N") + ".xml").Retorno;
            Assert.Equal("07002", Campo(recusa, "EEEEE"));
            Assert.Equal("Cupom invalido para cancelamento.", Campo(recusa, "mensagem"));
        }

        [Fact]
        public void ImprimeOExtratoDaVendaEmBase64ComOLogotipoDoArquivo()
        {
            var config = BaseResolver.Resolve<ISatConfigAppService>();
            var logotipo = new Bitmap(80, 60);
            using (var desenho = Graphics.FromImage(logotipo)) desenho.FillRectangle(Brushes.Black, 0, 0, 80, 60);
            var png = Path.GetTempFileName();
            logotipo.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            ValidarArquivo.ValidarTamanhoImage(png);
            config.GravarConteudoLogotipo(File.ReadAllBytes(png));
            Assert.Equal(config.GerarCaminhoLogotipo(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Imagens", "Logotipo.png"));

            var venda = PdfImpresso.Executar("SAT", "enviarDadosVenda", Parametros + "<isImprimirDanfe>false</isImprimirDanfe>" + $"<dadosVenda><![CDATA[{Venda}]]></dadosVenda>", "venda-" + Guid.NewGuid().ToString("N") + ".xml").Retorno;
            var cfe = Campo(venda, "arquivoCFeBase64");

            // A new service, as at start-up: the logo is read when the first request sets up the extract.
            var servico = new SatAppService(BaseResolver.Resolve<ISatRepository>());
            var imagens = PdfImpresso.Imagens(() => servico.Executar(new Requisicao { Tipo = "SAT", Acao = "imprimirDanfe", ArquivoResposta = "danfe.xml", Parametros = Parametros + $"<dadosVenda>{cfe}</dadosVenda><isBase64>true</isBase64>" }));
            Assert.Contains(" 80    60 ", imagens);

            var resumo = PdfImpresso.Paginas(() => PdfImpresso.Executar("SAT", "imprimirDanfe", Parametros + $"<dadosVenda>{cfe}</dadosVenda><isBase64>true</isBase64><isImprimirResumido>true</isImprimirResumido>"))[0];
            Assert.Contains("TOTAL R$ 8.75", resumo);
            Assert.DoesNotContain("Pao de queijo", resumo);

            var grande = new Bitmap(200, 100);
            grande.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            Assert.Throws<Exception>(() => ValidarArquivo.ValidarTamanhoImage(png));
        }

        [Fact]
        public void ImprimeOCancelamentoCompletadoPelaChave()
        {
            var chave = "CFe35261261099008000141599000040190000420001234";
            var pagina = PdfImpresso.Paginas(() => PdfImpresso.Executar("SAT", "imprimirDanfeCancelamento", Parametros + $"<dadosCancelamento><![CDATA[<CFeCanc><infCFe Id=\"CFe35261261099008000141599000040190000430005670\" chCanc=\"{chave}\"><total><vCFe>12.30</vCFe></total></infCFe></CFeCanc>]]></dadosCancelamento>"))[0];
            Assert.Contains("Padaria Exemplo Ltda", pagina);
            Assert.Contains("CNPJ 61099008000141", pagina);
            Assert.Contains("Extrato No. 000042", pagina);
            Assert.Contains("SAT No. 900004019", pagina);
            Assert.Contains("CPF/CNPJ do consumidor: 00000000000", pagina);
            Assert.Contains("TOTAL R$ 12.30", pagina);
        }

        [Fact]
        public void ConfiguraOSatCopiaOsDriversEGravaAPorta()
        {
            var config = BaseResolver.Resolve<ISatConfigAppService>();
            config.AdicionarSatConfig(new AdicionarSatConfigDto.Envio { Modelo = "Tanca_TS1000", Porta = "COM3", IsImprimirResumido = false });
            var lida = new MeuVirtualMonitor.Infrastructure.Data.SatRepository().BuscarConfigPadrao();
            Assert.Equal("COM3", lida.Porta);
            Assert.Equal("Tanca_TS1000", config.BuscarConfigPadrao().Modelo);

            var local = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bemasat.xml");
            File.WriteAllText(local, "<Configuracao><Sistema><Porta>LOCAL</Porta></Sistema></Configuracao>");
            config.CopiarArquivoLocal("Tanca_TS1000");
            Assert.Contains("LOCAL", File.ReadAllText(local));

            config.ConfigurarPortaArquivo("Tanca_TS1000", "COM7");
            Assert.Contains("<Porta>COM7</Porta>", File.ReadAllText(local));
            Assert.Contains("<Porta>COM7</Porta>", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Drivers", "Tanca_TS1000", "bemasat.xml")));
        }
    }
}
