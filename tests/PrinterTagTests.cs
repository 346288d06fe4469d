using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Models;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class PrinterTagTests
    {
        static readonly string _base = AppDomain.CurrentDomain.BaseDirectory;

        static string Impressora(string prefixo, out string arquivo)
        {
            var nome = prefixo + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            arquivo = Path.Combine(_base, nome + ".prn");
            return nome;
        }

        [Fact]
        public void ImprimeEtiquetaNaLinguagemAChamandoODriverEmOrdem()
        {
            var nome = Impressora("ETIQ-A", out var arquivo);
            var resposta = PdfImpresso.Executar("PRINTERTAG", "imprimirConteudo", $"<impressora><nome>{nome}</nome></impressora><linguagem>LanguageA</linguagem>"
                + "<text><coorX>10</coorX><coorY>20</coorY><rotation>1</rotation><data>Cafe 500g</data></text>"
                + "<barCode><coorX>30</coorX><coorY>40</coorY><type>Ean13</type><width>2</width><height>50</height><data>7891234567895</data></barCode>"
                + "<lineHorizontal><coorX>5</coorX><coorY>60</coorY><width>300</width><thickness>3</thickness></lineHorizontal>"
                + "<retangle><coorX>1</coorX><coorY>2</coorY><width>400</width><height>200</height></retangle>"
                + "<textFont><coorX>7</coorX><coorY>8</coorY><fontName>Arial</fontName><fontSize>24</fontSize><bold>1</bold><data>Oferta</data></textFont>");

            Assert.Equal("Finished", resposta.Retorno);
            Assert.Equal(new[]
            {
                $"A_CreatePrn(0, \"{nome}\")",
                "A_Set_Darkness(12)",
                "A_Prn_Text(10, 20, 1, 9, 2, 1, 1, 'n', 2, \"Cafe 500g\")",
                "A_Prn_Barcode(30, 40, 0, '\\x05', 2, 2, 50, 'b', 1, \"7891234567895\")",
                "A_Draw_Line(65, 5, 60, 300, 3)",
                "A_Draw_Box(65, 1, 2, 400, 200, 1, 1)",
                "A_Prn_Text_TrueType(7, 8, 24, \"Arial\", 0, 700, 0, 0, 0, \"AB\", \"Oferta\", 1)",
                "A_Print_Out(1, 1, 1, 1)",
                "A_ClosePrn()"
            }, File.ReadAllLines(arquivo));
        }

        [Fact]
        public void ImprimeEtiquetaNaLinguagemBComImagemETrueType()
        {
            var nome = Impressora("ETIQ-B", out var arquivo);
            PdfImpresso.Executar("PRINTERTAG", "imprimirConteudo", $"<impressora><nome>{nome}</nome></impressora><linguagem>LanguageB</linguagem>"
                + "<image><coorX>3</coorX><coorY>4</coorY><name>logo.bmp</name></image>"
                + "<textFont><coorX>7</coorX><coorY>8</coorY><fontName>Arial</fontName><fontSize>24</fontSize><rotation>90</rotation><italic>1</italic><unline>0</unline><bold>1</bold><data>Promoção</data></textFont>"
                + "<lineVertical><coorX>9</coorX><coorY>10</coorY><thickness>2</thickness><height>80</height></lineVertical>"
                + "<retangle><coorX>1</coorX><coorY>2</coorY><width>400</width><height>200</height></retangle>");

            Assert.Equal(new[]
            {
                $"B_CreatePrn(0, \"{nome}\")",
                "B_Set_Darkness(12)",
                "B_Get_Graphic_ColorBMP(3, 4, \"logo.bmp\")",
                "B_Prn_Text_TrueType(7, 8, 24, \"Arial\", 90, 700, 1, 0, 0, \"AB\", \"Promoção\")",
                "B_Draw_Line('O', 9, 10, 2, 80)",
                "B_Draw_Box(1, 2, 1, 400, 200)",
                "B_Print_Out(1)",
                "B_ClosePrn()"
            }, File.ReadAllLines(arquivo));
        }

        [Fact]
        public void ImprimeDiretoOsBytesComCaracteresDeControlePorCadaTipoDeEnvio()
        {
            const string conteudo = "{u0002}L{u001b}D11H14";
            const string bytes = "\u0002L\u001bD11H14";
            var nome = Impressora("RAW", out var arquivo);
            Assert.Equal("Finished", PdfImpresso.Executar("PRINTERDIRECT", "imprimirConteudo", $"<impressora><nome>{nome}</nome></impressora><tipoEnvio>Byte</tipoEnvio><conteudo>{conteudo}</conteudo>").Retorno);
            Assert.Equal($"OpenPrinter(\"{nome}\")\nStartDocPrinter(1, \"MeuVirtualMonitor\", \"RAW\")\nStartPagePrinter()\nWritePrinter(9): {bytes}\nEndPagePrinter()\nEndDocPrinter()\nClosePrinter()\n", File.ReadAllText(arquivo));

            var compartilhamento = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            PdfImpresso.Executar("PRINTERDIRECT", "imprimirConteudo", $"<impressora><compartilhamento>{compartilhamento}</compartilhamento></impressora><tipoEnvio>Copy</tipoEnvio><conteudo>{conteudo}</conteudo>");
            Assert.Equal(bytes, File.ReadAllText(compartilhamento));

            // The port is a FIFO: the printing blocks until it is read, and the integration file
            // shows Started meanwhile, then Finished.
            var porta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Process.Start("mkfifo", porta).WaitForExit();
            var integracao = "etiqueta-" + Guid.NewGuid().ToString("N");
            var impressao = new Thread(() => PdfImpresso.Executar("PRINTERTAG", "imprimirConteudo", $"<impressora><porta>{porta}</porta><integracao>{integracao}</integracao></impressora>"
                + $"<linguagem>Content</linguagem><tipoEnvio>Port</tipoEnvio><text><data>{conteudo}</data></text>"));
            impressao.Start();
            var dados = Path.Combine(_base, "Dados", integracao + ".json");
            for (var espera = 0; espera < 100 && !File.Exists(dados); espera++) Thread.Sleep(50);
            Assert.Equal("Started", File.ReadAllText(dados).GetObjectFromJson<IntegrationModel>().StatusPrinting);
            var leitor = Process.Start(new ProcessStartInfo("cat", porta) { RedirectStandardOutput = true, UseShellExecute = false });
            Assert.Equal(bytes, leitor.StandardOutput.ReadToEnd());
            impressao.Join();
            Assert.Equal("Finished", File.ReadAllText(dados).GetObjectFromJson<IntegrationModel>().StatusPrinting);
        }
    }
}
