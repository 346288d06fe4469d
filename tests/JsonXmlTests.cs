using System.Collections.Generic;
using System.IO;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Extensions;
using MeuVirtualMonitor.Domain.Types;
using MeuVirtualMonitor.Infrastructure.FiscalManager;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class JsonXmlTests
    {
        public class Pedido
        {
            [System.Xml.Serialization.XmlElement("Cliente")] public string NomeCliente { get; set; }
            public int? Quantidade { get; set; }
            public bool Pago { get; set; }
            public System.DateTime Data { get; set; }
            public List<SatConfig> Itens { get; set; }
            public Impressora Impressora { get; set; }
            public double Peso { get; set; }
            public decimal? Valor { get; set; }
            public long Codigo { get; set; }
            public List<string> Etiquetas { get; set; }
            public List<int> Lotes { get; set; }
        }

        [Fact]
        public void EscreveJsonELeDeVoltaComListasEObjetos()
        {
            var pedido = new Pedido
            {
                NomeCliente = "Ana \"A\" \\ Souza\r\nLinha",
                Pago = true,
                Data = new System.DateTime(2026, 12, 18, 10, 20, 30),
                Itens = new List<SatConfig> { new SatConfig { Modelo = "Tanca_TS1000", IsImprimirResumido = true }, new SatConfig { Porta = "COM3" } },
                Impressora = new Impressora { Fila = 2, Nome = "PDF" },
                Peso = 2.25,
                Valor = 1234567.89m,
                Codigo = 9876543210,
                Etiquetas = new List<string> { "a", "b" }
            };

            var json = pedido.GetJsonFromObject();
            Assert.StartsWith("{\"cliente\":\"Ana \\\"A\\\" \\\\ Souza\\r\\nLinha\",\"pago\":true,\"data\":\"2026-12-18T10:20:30\",\"itens\":[{\"modelo\":", json);
            Assert.DoesNotContain("quantidade", json);
            Assert.EndsWith("\"peso\":2.25,\"valor\":1234567.89,\"codigo\":9876543210,\"etiquetas\":[\"a\",\"b\"]}", json);
            Assert.Contains("\"quantidade\":null", pedido.GetJsonFromObject(false));
            Assert.EndsWith("\"lotes\":null}", pedido.GetJsonFromObject(false));

            var lido = ("  " + json.Replace(",", " ,\r\n ") + " ").GetObjectFromJson<Pedido>();
            Assert.Equal(pedido.NomeCliente, lido.NomeCliente);
            Assert.Null(lido.Quantidade);
            Assert.True(lido.Pago);
            Assert.Equal(pedido.Data, lido.Data);
            Assert.Equal(2, lido.Itens.Count);
            Assert.True(lido.Itens[0].IsImprimirResumido);
            Assert.Equal("COM3", lido.Itens[1].Porta);
            Assert.Equal(2, lido.Impressora.Fila);
            Assert.Equal(2.25, lido.Peso);
            Assert.Equal(1234567.89m, lido.Valor);
            Assert.Equal(9876543210, lido.Codigo);
            Assert.Equal(pedido.Etiquetas, lido.Etiquetas);
            Assert.Null(lido.Lotes);

            // Unknown members are skipped, names match in any case, and an empty list stays empty.
            var outro = "{\"extra\":{\"a\":[1,2,{\"b\":null}]},\"CLIENTE\":\"x\",\"itens\":[],\"quantidade\":7,\"lotes\":[1,2]}".GetObjectFromJson<Pedido>();
            Assert.Equal("x", outro.NomeCliente);
            Assert.Equal(7, outro.Quantidade);
            Assert.Empty(outro.Itens);
            Assert.Equal("[1,2]", outro.Lotes.GetJsonFromObject());
            Assert.Equal("[]", new List<Impressora>().GetJsonFromObject());

            Assert.Equal("{\"a b\":1,\"c\":[\"d e\"]}", "{ \"a   b\" :  1,\r\n \"c\": [ \"d  e\" ] }".AjustarJson());
        }

        [Fact]
        public void EscreveXmlELeDeVoltaDeArquivoEDeFragmento()
        {
            var xml = RespostaTipo.Executado.GetResposta(retorno: "<a>1</a>", requisicao: new Requisicao { Tipo = "SAT", Acao = "consultarStatusOperacional" });
            Assert.Equal("<resposta><tipo>SAT</tipo><acao>consultarStatusOperacional</acao><tipoMensagem>executado</tipoMensagem><retorno>&lt;a&gt;1&lt;/a&gt;</retorno></resposta>", xml);

            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, xml);
            var resposta = arquivo.GetInstanceFromFile<Resposta>(deleteFile: true);
            Assert.Equal("<a>1</a>", resposta.Retorno);
            Assert.False(File.Exists(arquivo));

            File.WriteAllText(arquivo, "<outra>nada</outra>");
            Assert.Null(arquivo.GetInstanceFromFile<Resposta>(true));
            Assert.False(File.Exists(arquivo));

            var model = "<empresa><CNPJ>123</CNPJ></empresa><isImprimirDanfe>false</isImprimirDanfe>".GetFmImprimirDanfeInModel();
            Assert.Equal("123", model.Empresa.CNPJ);
            Assert.False(model.IsImprimirDanfe);
            Assert.Null(((string)null).GetFmImprimirDanfeInModel().Empresa);
        }
    }
}
