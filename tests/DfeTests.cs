using System;
using System.Reflection;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Dtos;
using MeuVirtualMonitor.Domain.Interfaces.Services.Nfce;
using MeuVirtualMonitor.Infrastructure.Dfe;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class DfeTests
    {
        const string Ns = "http://www.portalfiscal.inf.br/nfe";
        static readonly Random _aleatorio = new Random();

        static string Parametros(int modelo) =>
            "<empresa><CNPJ>61099008000141</CNPJ><cUF>35</cUF><tipoRegimeTributario>1</tipoRegimeTributario></empresa>"
            + $"<configuracao><tipoAmbiente>2</tipoAmbiente><tipoEmissao>1</tipoEmissao><modeloDocumento>{modelo}</modeloDocumento><versaoServico>400</versaoServico>"
            + "<arquivoCertificado>empresa.pfx</arquivoCertificado><indicadorSincronizacao>1</indicadorSincronizacao></configuracao><impressora><nome>PDF</nome></impressora>";

        /// <summary>A note of two items with a valid key, or a wrong check digit when asked.</summary>
        static (string Chave, string Xml) Nota(int modelo, int tpEmis = 1, bool digitoErrado = false)
        {
            var numero = _aleatorio.Next(1, 999999999);
            var corpo = $"35261261099008000141{modelo}001{numero:000000000}{tpEmis}{_aleatorio.Next(10000000, 99999999)}";
            var chave = corpo + (digitoErrado ? (int.Parse(corpo.GerarDigito()) + 1) % 10 : int.Parse(corpo.GerarDigito()));
            var xml = $"<NFe xmlns=\"{Ns}\"><infNFe versao=\"4.00\" Id=\"NFe{chave}\"><ide><cUF>35</cUF><natOp>VENDA</natOp><mod>{modelo}</mod><serie>1</serie><nNF>{numero}</nNF>"
                + $"<dhEmi>2026-12-18T10:00:00-03:00</dhEmi><tpEmis>{tpEmis}</tpEmis><tpAmb>2</tpAmb></ide><emit><CNPJ>61099008000141</CNPJ><xNome>Padaria Exemplo Ltda</xNome></emit>"
                + "<dest><CPF>12345678909</CPF><xNome>Maria Cliente</xNome></dest>"
                + "<det nItem=\"1\"><prod><cProd>1</cProd><xProd>Cafe coado</xProd><uCom>UN</uCom><qCom>2.0000</qCom><vUnCom>3.50</vUnCom><vProd>7.00</vProd></prod></det>"
                + "<det nItem=\"2\"><prod><cProd>2</cProd><xProd>Pao de queijo</xProd><uCom>UN</uCom><qCom>3.0000</qCom><vUnCom>0.75</vUnCom><vProd>2.25</vProd></prod></det>"
                + "<total><ICMSTot><vNF>9.25</vNF></ICMSTot></total></infNFe></NFe>";
            return (chave, xml);
        }

        static string Executar(string acao, string parametros) => PdfImpresso.Executar("DFE", acao, parametros).Retorno;

        static string Erro(string acao, string parametros) =>
            Assert.Throws<TargetInvocationException>(() => Executar(acao, parametros)).InnerException.Message;

        [Fact]
        public void ConsultaOStatusAutorizaImprimeECancelaUmaNota()
        {
            Assert.Contains("<cStat>107</cStat><xMotivo>Servico em Operacao</xMotivo>", Executar("consultarStatusOperacional", Parametros(65)));
            Assert.Equal("arquivo de certificado invalido", Erro("consultarStatusOperacional", Parametros(65).Replace("empresa.pfx", "../fora.pfx")));

            // The DANFE goes to the printer that the request names, here the second CUPS queue.
            var nota = Nota(65);
            string autorizacao = null;
            var ultimoTrabalho = PdfImpresso.UltimoTrabalho("DANFE");
            var pagina = PdfImpresso.Paginas(() => autorizacao = Executar("enviarDadosVenda", Parametros(65).Replace("<nome>PDF</nome>", "<nome>DANFE</nome>") + $"<dadosVenda><![CDATA[{nota.Xml}]]></dadosVenda>"))[0];
            Assert.True(PdfImpresso.UltimoTrabalho("DANFE") > ultimoTrabalho);
            Assert.Contains("<cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo>", autorizacao);
            var protocolo = autorizacao.GetValueElm("nProt");
            Assert.Contains("Protocolo de autorizacao: " + protocolo, pagina);
            Assert.Contains("Cafe coado", pagina);
            Assert.Contains(nota.Chave.Substring(0, 4) + " " + nota.Chave.Substring(4, 4), pagina);
            Assert.Contains("<cStat>100</cStat>", Executar("consultarDocumento", Parametros(65) + $"<chaveAcesso>{nota.Chave}</chaveAcesso>"));
            Assert.Contains("<cStat>204</cStat>", Erro("enviarDadosVenda", Parametros(65) + $"<dadosVenda><![CDATA[{nota.Xml}]]></dadosVenda>"));
            Assert.Contains("<cStat>236</cStat>", Erro("enviarDadosVenda", Parametros(65) + $"<isImprimirDanfe>false</isImprimirDanfe><dadosVenda><![CDATA[{Nota(65, digitoErrado: true).Xml}]]></dadosVenda>"));
            Assert.Contains("<cStat>100</cStat>", Executar("enviarDadosVenda", Parametros(65) + $"<isImprimirDanfe>false</isImprimirDanfe><dadosVenda><![CDATA[{Nota(65).Xml}]]></dadosVenda>"));

            var cancelamento = Parametros(65) + $"<chaveAcesso>{nota.Chave}</chaveAcesso><protocolo>{protocolo}</protocolo><motivo>Cliente desistiu da compra</motivo>";
            Assert.Equal("chave de acesso invalida", Erro("enviarDadosCancelamento", Parametros(65) + $"<protocolo>{protocolo}</protocolo><motivo>x</motivo>"));
            Assert.Equal("protocolo invalido", Erro("enviarDadosCancelamento", Parametros(65) + $"<chaveAcesso>{nota.Chave}</chaveAcesso><motivo>x</motivo>"));
            Assert.Equal("motivo invalido", Erro("enviarDadosCancelamento", Parametros(65) + $"<chaveAcesso>{nota.Chave}</chaveAcesso><protocolo>{protocolo}</protocolo>"));
            Assert.Equal("cnpj emitente invalido", Erro("enviarDadosCancelamento", cancelamento.Replace("<CNPJ>61099008000141</CNPJ>", "")));
            Assert.Contains("<cStat>222</cStat>", Erro("enviarDadosCancelamento", cancelamento.Replace(protocolo, "135000000000001")));

            string cancelada = null;
            pagina = PdfImpresso.Paginas(() => cancelada = Executar("enviarDadosCancelamento", cancelamento))[0];
            Assert.Contains("<cStat>101</cStat>", cancelada);
            Assert.Contains("DOCUMENTO CANCELADO", pagina);
            Assert.Contains("Protocolo de autorizacao: " + protocolo, pagina);
            Assert.Contains("<cStat>101</cStat>", Executar("consultarDocumento", Parametros(65) + $"<chaveAcesso>{nota.Chave}</chaveAcesso>"));
            Assert.Contains("<cStat>573</cStat>", Executar("enviarDadosCancelamento", cancelamento + "<isImprimirDanfe>false</isImprimirDanfe>"));
            Assert.Contains("<cStat>217</cStat>", Erro("consultarDocumento", Parametros(65) + $"<chaveAcesso>{Nota(65).Chave}</chaveAcesso>"));
        }

        [Fact]
        public void InutilizaNumerosComOsCamposObrigatorios()
        {
            var numero = _aleatorio.Next(1, 999999999);
            var inutilizacao = Parametros(55) + $"<ano>26</ano><serie>1</serie><modeloDocumento>55</modeloDocumento><numeroDocumento>{numero}</numeroDocumento><motivo>Numeracao pulada pelo sistema</motivo>";
            Assert.Equal("ano invalido", Erro("inutilizarDocumento", inutilizacao.Replace("<ano>26</ano>", "")));
            Assert.Equal("serie invalida", Erro("inutilizarDocumento", inutilizacao.Replace("<serie>1</serie>", "")));
            Assert.Equal("modelo invalido", Erro("inutilizarDocumento", inutilizacao.Replace("<modeloDocumento>55</modeloDocumento><numero", "<numero")));
            Assert.Equal("numero documento invalido", Erro("inutilizarDocumento", inutilizacao.Replace($"<numeroDocumento>{numero}</numeroDocumento>", "")));
            Assert.Equal("motivo invalido", Erro("inutilizarDocumento", inutilizacao.Replace("<motivo>Numeracao pulada pelo sistema</motivo>", "")));

            Assert.Contains($"<cStat>102</cStat><xMotivo>Inutilizacao de numero homologado</xMotivo>", Executar("inutilizarDocumento", inutilizacao));
            Assert.Contains("<cStat>256</cStat>", Executar("inutilizarDocumento", inutilizacao));

            var nota = Nota(55);
            Executar("enviarDadosVenda", Parametros(55) + $"<isImprimirDanfe>false</isImprimirDanfe><dadosVenda><![CDATA[{nota.Xml}]]></dadosVenda>");
            Assert.Contains("<cStat>241</cStat>", Erro("inutilizarDocumento", inutilizacao.Replace($">{numero}<", $">{int.Parse(nota.Chave.Substring(25, 9))}<")));
        }

        [Fact]
        public void ImprimeDanfeDeNfceNfeContingenciaECancelamento()
        {
            BaseResolver.Resolve<INfceConfigAppService>().AdicionarNfceConfig(new AdicionarNfceConfigDto.Envio { DetalheVendaNormal = "UmaLinha", LayoutQrCode = "Lateral" });
            var nfce = Nota(65);
            var proc = $"<nfeProc versao=\"4.00\" xmlns=\"{Ns}\">{nfce.Xml}<protNFe versao=\"4.00\"><infProt Id=\"ID135260000012345\"><tpAmb>2</tpAmb><verAplic>SP</verAplic><chNFe>{nfce.Chave}</chNFe>"
                + "<dhRecbto>2026-12-18T10:00:05-03:00</dhRecbto><nProt>135260000012345</nProt><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></nfeProc>";
            var pagina = PdfImpresso.Paginas(() => Executar("imprimirDanfe", Parametros(65) + $"<dadosVenda>{proc.Base64Encode()}</dadosVenda><isBase64>true</isBase64>"))[0];
            Assert.Contains("Detalhe da venda: UmaLinha QR Code: Lateral", pagina);
            Assert.Contains("1 Cafe coado 2.0000 x 3.50 = 7.00", pagina);
            Assert.Contains("Protocolo de autorizacao: 135260000012345 18/12/2026", pagina);
            Assert.Equal("ID135260000012345", proc.GetProtocolo().infProt.Id);

            var nfe = Nota(55);
            pagina = PdfImpresso.Paginas(() => Executar("imprimirDanfeCancelamento", Parametros(55) + $"<dadosVenda><![CDATA[<nfeProc xmlns=\"{Ns}\">{nfe.Xml}<protNFe><infProt><chNFe>{nfe.Chave}</chNFe><dhRecbto>2026-12-18T11:00:00-03:00</dhRecbto><nProt>135260000099999</nProt><cStat>100</cStat></infProt></protNFe></nfeProc>]]></dadosVenda>"))[0];
            Assert.Contains("DANFE - Documento Auxiliar da Nota Fiscal Eletronica", pagina);
            Assert.Contains("Destinatario: Maria Cliente 12345678909", pagina);
            Assert.Contains("DOCUMENTO CANCELADO", pagina);

            // An NFC-e issued offline has no protocol: it is rebuilt from the XML, numbered from the key
            // taken from the Id, the last attribute of infNFe, ahead of the signature's attributes.
            BaseResolver.Resolve<INfceConfigAppService>().AdicionarNfceConfig(new AdicionarNfceConfigDto.Envio { DetalheVendaNormal = "NaoImprimir", LayoutQrCode = "Abaixo" });
            var offline = Nota(65, tpEmis: 9);
            var assinada = offline.Xml.Replace("<tpAmb>", "<dhCont>2026-12-18T09:30:00-03:00</dhCont><tpAmb>")
                .Replace("</infNFe>", "</infNFe><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /></SignedInfo></Signature>");
            pagina = PdfImpresso.Paginas(() => Executar("imprimirDanfe", Parametros(65) + $"<dadosVenda><![CDATA[{assinada}]]></dadosVenda>"))[0];
            Assert.Contains($"Protocolo de autorizacao: 0019{offline.Chave.Substring(35, 8)} 18/12/2026", pagina);
            Assert.Contains("EMITIDA EM CONTINGENCIA", pagina);
            Assert.DoesNotContain("Cafe coado", pagina);

            var chaveErrada = Nota(65, tpEmis: 9, digitoErrado: true);
            Assert.StartsWith(DfeChaveAcessoExtensions.ChaveAcessoInvalida, Erro("imprimirDanfe", Parametros(65) + $"<dadosVenda><![CDATA[{chaveErrada.Xml}]]></dadosVenda>"));
        }
    }
}
