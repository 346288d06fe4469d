using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using MeuFrameWork.CrossCutting;
using MeuVirtualMonitor.Domain.Entities;
using MeuVirtualMonitor.Domain.Services;

namespace MeuVirtualMonitor.Tests
{
    /// <summary>
    /// Runs a request through the program's dispatch, and reads the pages that the CUPS PDF
    /// printer writes to ~/PDF.
    /// </summary>
    public static class PdfImpresso
    {
        static readonly string _pasta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");

        public static Resposta Executar(string tipo, string acao, string parametros, string arquivoResposta = "resposta.xml")
        {
            var xml = (string)BaseResolver.Resolve<IRequisicaoAppService>().Executar(new Requisicao { Tipo = tipo, Acao = acao, Parametros = parametros, ArquivoResposta = arquivoResposta });
            using (var leitor = new StringReader(xml))
                return (Resposta)new XmlSerializer(typeof(Resposta)).Deserialize(leitor);
        }

        /// <summary>The text of each page printed while acao ran, oldest first.</summary>
        public static string[] Paginas(Action acao)
        {
            Directory.CreateDirectory(_pasta);
            var antes = Directory.GetFiles(_pasta, "*.pdf");
            acao();
            for (var espera = 0; espera < 60; espera++)
            {
                var novos = Directory.GetFiles(_pasta, "*.pdf").Except(antes).OrderBy(File.GetLastWriteTime).ToArray();
                if (novos.Length > 0 && novos.All(Pronto))
                    return novos.Select(pdf => Rodar("pdftotext", $"-layout \"{pdf}\" -")).ToArray();
                Thread.Sleep(500);
            }
            throw new TimeoutException("Nenhuma pagina impressa em " + _pasta);
        }

        public static string Imagens(Action acao)
        {
            var antes = Directory.GetFiles(_pasta, "*.pdf");
            Paginas(acao);
            return Rodar("pdfimages", $"-list \"{Directory.GetFiles(_pasta, "*.pdf").Except(antes).Single()}\"");
        }

        /// <summary>The number of the newest job on a CUPS queue, 0 when it has none.</summary>
        public static int UltimoTrabalho(string fila) => Rodar("lpstat", $"-W all -o {fila}").Split('\n')
            .Select(linha => linha.Split(' ')[0]).Where(trabalho => trabalho.StartsWith(fila + "-"))
            .Select(trabalho => int.Parse(trabalho.Substring(fila.Length + 1))).DefaultIfEmpty(0).Max();

        static bool Pronto(string pdf) => Rodar("pdfinfo", $"\"{pdf}\"").Contains("Pages:");

        static string Rodar(string programa, string argumentos)
        {
            using (var processo = Process.Start(new ProcessStartInfo(programa, argumentos) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false }))
            {
                var saida = processo.StandardOutput.ReadToEnd();
                processo.WaitForExit();
                return saida;
            }
        }
    }
}
