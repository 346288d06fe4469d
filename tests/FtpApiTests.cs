using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using MeuFrameWork.CrossCutting;
using Xunit;

namespace MeuVirtualMonitor.Tests
{
    public class FtpApiTests
    {
        [Fact]
        public void LeLinhasDoListDoFtpEOCaminho()
        {
            var pasta = "drwxr-xr-x   2 user grupo     4096 Jan 10 12:34 minha pasta".GetArquivoFtpModel();
            Assert.Equal(ArquivoFtpType.Directory, pasta.Type);
            Assert.Equal("minha pasta", pasta.Name);
            Assert.Equal("Jan 10", pasta.Date);
            Assert.Equal("12:34", pasta.Time);
            Assert.Equal(4096, pasta.Size);

            var arquivo = "-rw-r--r-- 1 ftp ftp 120 Dec 18 2026 a.txt".GetArquivoFtpModel().ComPath("in/sub");
            Assert.True(arquivo.IsFile());
            Assert.Equal("in/sub/a.txt", arquivo.PathFull);
            Assert.False("lrwxrwxrwx 1 u g 7 Jan 1 10:00 link".GetArquivoFtpModel().IsAny());

            var caminho = "ftp://127.0.0.1:2121/in\\sub/a.txt".GetPathModel("user", "senha");
            Assert.Equal("ftp://", caminho.Prot);
            Assert.Equal("127.0.0.1:2121", caminho.Host);
            Assert.Equal("in/sub", caminho.Path);
            Assert.Equal("a.txt", caminho.File);
            Assert.Equal("ftp://127.0.0.1:2121/in/sub/a.txt", caminho.GetClone().ToString());
            Assert.Equal("C:\\dados\\sub\\a.txt", "C:\\dados/sub\\\\a.txt".GetPathModel().ToString());
        }

        public class Cliente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public decimal Limite { get; set; }
            public List<string> Tags { get; set; }
        }

        [Fact]
        public void ConsomeApiJsonComGetPostEStatus()
        {
            var listener = new HttpListener();
            var porta = 18000 + (System.Diagnostics.Process.GetCurrentProcess().Id % 1000);
            listener.Prefixes.Add($"http://127.0.0.1:{porta}/");
            listener.Start();
            var recebidos = new StringBuilder();
            var servidor = new Thread(() =>
            {
                for (var i = 0; i < 3; i++)
                {
                    var contexto = listener.GetContext();
                    var corpo = new StreamReader(contexto.Request.InputStream).ReadToEnd();
                    recebidos.Append($"{contexto.Request.HttpMethod} {contexto.Request.Url.AbsolutePath} {contexto.Request.Headers["token"]} {corpo}\n");
                    var falha = contexto.Request.Url.AbsolutePath.EndsWith("/0");
                    contexto.Response.StatusCode = falha ? 500 : 200;
                    var resposta = Encoding.UTF8.GetBytes("{\"codigoMensagem\":\"OK\",\"mensagem\":\"feito\",\"conteudo\":{\"id\":7,\"nome\":\"Ana\",\"limite\":250.75,\"tags\":[\"vip\",\"sp\"]}}");
                    contexto.Response.OutputStream.Write(resposta, 0, resposta.Length);
                    contexto.Response.Close();
                }
            });
            servidor.Start();
            try
            {
                var api = new AbstractApiConsumer<Cliente>($"http://127.0.0.1:{porta}/", "clientes", "abc");
                var lido = api.GetAsync(new Cliente { Id = 7 });
                Assert.Equal("feito", lido.Mensagem);
                Assert.Equal("Ana", lido.Conteudo.Nome);
                Assert.Equal(250.75m, lido.Conteudo.Limite);
                Assert.Equal(new[] { "vip", "sp" }, lido.Conteudo.Tags);

                var gravado = api.PostAsync(new Cliente { Id = 9, Nome = "Novo", Limite = 99.9m, Tags = new List<string> { "x" } });
                Assert.Equal(HttpStatusCode.OK, gravado.StatusCode);
                Assert.Equal(7, gravado.Conteudo.Id);

                Assert.Throws<System.ArgumentOutOfRangeException>(() => api.PostAsync(new Cliente()));
                servidor.Join();
                Assert.Equal("GET /clientes/7 abc \nPOST /clientes/9 abc {\"id\":9,\"nome\":\"Novo\",\"limite\":99.9,\"tags\":[\"x\"]}\nPOST /clientes/0 abc {\"id\":0,\"nome\":null,\"limite\":0,\"tags\":null}\n", recebidos.ToString());
            }
            finally { listener.Close(); }
        }
    }
}
