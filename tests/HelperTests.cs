using System;
using System.Collections.Generic;
using System.Linq;
using MeuFrameWork.CrossCutting;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class HelperTests
    {
        public class Pessoa
        {
            public int Idade { get; set; }
            public string Nome { get; set; }
            public bool Ativo { get; set; }
            public double Saldo { get; set; }
        }

        public class PessoaResumo
        {
            public string Nome { get; set; } = "sem nome";
            public int Idade { get; set; }
            public bool Maior => Idade >= 18;
        }

        [Fact]
        public void TextoNumeroEDataPelosAjudantes()
        {
            Assert.Equal("b", string.Empty.Coalesce(null, " ", "b", "c"));
            Assert.Equal("Abc", "abc".PriMaiuscula());
            Assert.Equal("a/b", "a/b/c".LeftStr("/", true));
            Assert.Equal("/b/c", "a/b/c".RightStr("/", false, true));
            Assert.Null("abc".LeftStr("/"));
            Assert.Equal("a b", "  a    b ".AllTrim());
            Assert.Equal(1234.56, "1.234,56".ObterDouble());
            Assert.Null("1.000".ObterInteiro());
            Assert.Equal(new DateTime(2026, 12, 18), "18/12/2026".ObterDataHora());
            Assert.Null("2026-12-18".ObterDataHora());
            Assert.Equal(new DateTime(2026, 12, 18, 10, 20, 30), "2026/12/18 10:20:30".ObterDataHora(DataHoraTipo.DataHoraInv));
            Assert.Equal(2, new DateTime(2026, 1, 2, 2, 0, 0).BetweenHours(new DateTime(2026, 1, 1)));

            Assert.Equal("b", "a.b.c".GetSplit(2));
            Assert.Equal(new[] { "x", "y" }, "x|y".GetLista());
            Assert.Null(" ".GetLista(';'));
            Assert.Equal(new[] { "a", "d" }, "a;b;c;d".GetLista(';').RemLista(1, 2));
            Assert.Equal("d", new[] { "c", "d" }.GetParte(-1));
            Assert.Equal("a;b;c;1", ";".GetJoin("a", new[] { "b", "c" }, null, 1));
            Assert.Equal(new[] { "a", "b" }, ";".GetJoins("a", "b"));

            Assert.Equal("ação", "ação".Base64Encode().Base64Decode());
            Assert.Equal("b108nBJ2Nk44FZF5LTMrZakWl+5pnrwq4iaQiozD8jI=", "abc".GetHashData("chave"));
            Assert.Equal("\u001b@{u0002}", "{u001b}@{u0002}".UnifaceDecode().Replace("\u0002", "{u0002}"));
            Assert.Equal("{u001b}A{u0002}", "\u001bA\u0002".UnifaceEncode());
            Assert.Equal("Nao e facil", "Não é fácil".RemoveAcento());
            Assert.Equal("Nao e facil", "Não é fácil".RemoveAcentoEncoding());

            var paginas = PaginacaoModel.New(10, 25);
            var finais = new List<int>();
            while (paginas.Next()) finais.Add(paginas.RegistroFinal);
            Assert.Equal(new[] { 10, 20, 25 }, finais);
            paginas = PaginacaoModel.New(10, 20);
            finais.Clear();
            while (paginas.Next()) finais.Add(paginas.RegistroFinal);
            Assert.Equal(new[] { 10, 20 }, finais);

            var registro = new Registro();
            registro.PutValue("IDADE", 30);
            registro.PutValue("nome", "Ana");
            registro.PutValue("Ativo", "T");
            var pessoas = new List<Registro> { registro, new Registro() }.GetList<Pessoa>();
            Assert.Equal(30, pessoas[0].Idade);
            Assert.True(pessoas[0].Ativo);
            Assert.Null(pessoas[1].Nome);
            Assert.True(new List<Registro> { registro }.GetList<PessoaResumo>().Single().Maior);

            var resumo = pessoas.ToList().SetMapper<List<PessoaResumo>>();
            Assert.Equal(new[] { "Ana", "sem nome" }, resumo.Select(r => r.Nome));

            Assert.Equal("%ab%c%", " ab c ".ToLikeSelect());
            Assert.Equal(DayOfWeek.Monday, EnumDomainExtensions.GetEnumFromValue<DayOfWeek>("Monday"));
            Assert.Equal((DayOfWeek)(-1), EnumDomainExtensions.GetEnumFromValue<DayOfWeek>("Feriado"));
            var data = new DateTime(2026, 12, 18, 10, 20, 30);
            Assert.Equal("to_date('2026/12/18 10:20:30', 'YYYY/MM/DD HH24:MI:SS')", data.GetDataHoraDB());
            Assert.Equal("'2026-12-18 10:20:30'", data.GetDataHoraDB("SqLite"));

            Assert.Equal(5, 5.Validar("zero"));
            Assert.Equal("zero", Assert.Throws<Exception>(() => 0.Validar("zero")).Message);
            Assert.Throws<ArgumentNullException>(() => CheckUtil.NotEmpty(" ", "nome"));
            Assert.Throws<ArgumentOutOfRangeException>(() => CheckUtil.That(() => true, "x", "falhou"));
        }
    }
}
