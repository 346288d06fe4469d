/*
 * STAND-IN for SEFAZ's NF-e web services (a server that can't be had): ServicosNFe answers each
 * service from a small local store, the file sefaz-local.txt in the folder for saved XML, instead
 * of the network. Status answers 107. Authorization checks the access key's check digit, refuses a
 * key already recorded or a number already voided, and records the note with a new protocol (100,
 * or 103 for an asynchronous batch). Consultation answers 100, 101 or 217 by what the store holds.
 * Cancellation needs the note's protocol and answers 101, or 573 when it was already cancelled.
 * Voiding records each number of the range and answers 102, or 256 when one was already voided and
 * 241 when one was already used. Each answer's XML is its RetornoCompletoStr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using DFe.Classes.Flags;
using NFe.Classes;
using NFe.Classes.Protocolo;
using NFe.Classes.Servicos.Tipos;
using NFe.Servicos.Retorno;
using NFe.Utils;
using NFe.Utils.NFe;

namespace NFe.Servicos.Retorno
{
    public class RetornoBasico<TRetorno>
    {
        public TRetorno Retorno { get; internal set; }
        public string RetornoCompletoStr { get; internal set; }
    }

    public class retConsStatServ { public int cStat { get; set; } public string xMotivo { get; set; } }
    public class retEnviNFe { public int cStat { get; set; } public string xMotivo { get; set; } public protNFe protNFe { get; set; } }
    public class retEnvEvento { public int cStat { get; set; } public string xMotivo { get; set; } }
    public class retConsSitNFe { public int cStat { get; set; } public string xMotivo { get; set; } public protNFe protNFe { get; set; } }
    public class retInutNFe { public infInut infInut { get; set; } }
    public class infInut { public int cStat { get; set; } public string xMotivo { get; set; } public string nProt { get; set; } }
}

namespace NFe.Servicos
{
    public class ServicosNFe
    {
        private const string _verAplic = "SEFAZ-LOCAL";
        private readonly ConfiguracaoServico _cfg;

        public ServicosNFe(ConfiguracaoServico cfg)
        {
            _cfg = cfg;
        }

        private string Pasta => _cfg.DiretorioSalvarXml ?? AppDomain.CurrentDomain.BaseDirectory;
        private string Arquivo => Path.Combine(Pasta, "sefaz-local.txt");

        public RetornoBasico<retConsStatServ> NfeStatusServico()
        {
            var retorno = new retConsStatServ { cStat = 107, xMotivo = "Servico em Operacao" };
            return Responder(retorno, "retConsStatServ", retorno.cStat, retorno.xMotivo, protNFe.Elemento("tMed", 1));
        }

        public RetornoBasico<retEnviNFe> NFeAutorizacao(int idLote, IndicadorSincronizacao indSinc, List<Classes.NFe> nfes, bool compactarMensagem)
        {
            var nfe = nfes.Single();
            var chave = nfe.infNFe.Id?.Replace("NFe", string.Empty);
            var retorno = new retEnviNFe();
            if (!IsChaveValida(chave))
                (retorno.cStat, retorno.xMotivo) = (236, "Rejeicao: Chave de Acesso com digito verificador invalido");
            else if (Nota(chave) != null)
                (retorno.cStat, retorno.xMotivo) = (204, "Rejeicao: Duplicidade de NF-e");
            else if (Inutilizado(chave.Substring(6, 14), int.Parse(chave.Substring(20, 2)), int.Parse(chave.Substring(22, 3)), int.Parse(chave.Substring(25, 9))))
                (retorno.cStat, retorno.xMotivo) = (206, "Rejeicao: NF-e ja esta inutilizada na Base de dados da SEFAZ");
            else
            {
                var protocolo = Protocolo(chave, 100, "Autorizado o uso da NF-e", nfe.Xml.ToString());
                Gravar("NFe", chave, "100", protocolo.infProt.nProt);
                if (_cfg.SalvarXmlServicos)
                    File.WriteAllText(Path.Combine(Pasta, chave + "-procNFe.xml"), new nfeProc { NFe = nfe, protNFe = protocolo }.GetXml().ToString());
                var sincrono = indSinc == IndicadorSincronizacao.Sincrono;
                (retorno.cStat, retorno.xMotivo) = sincrono ? (100, "Autorizado o uso da NF-e") : (103, "Lote recebido com sucesso");
                retorno.protNFe = sincrono ? protocolo : null;
            }
            return Responder(retorno, "retEnviNFe", retorno.cStat, retorno.xMotivo, retorno.protNFe?.GetXml());
        }

        public RetornoBasico<retEnvEvento> RecepcaoEventoCancelamento(int idLote, int sequenciaEvento, string protocoloAutorizacao, string chaveNFe, string justificativa, string cpfcnpj)
        {
            var nota = Nota(chaveNFe);
            var retorno = new retEnvEvento();
            if (nota == null)
                (retorno.cStat, retorno.xMotivo) = (217, "Rejeicao: NF-e nao consta na base de dados da SEFAZ");
            else if (nota[2] == "101")
                (retorno.cStat, retorno.xMotivo) = (573, "Rejeicao: Duplicidade de evento");
            else if (nota[3] != protocoloAutorizacao)
                (retorno.cStat, retorno.xMotivo) = (222, "Rejeicao: Protocolo de Autorizacao de Uso difere do cadastrado");
            else
            {
                Gravar("NFe", chaveNFe, "101", nota[3]);
                (retorno.cStat, retorno.xMotivo) = (101, "Cancelamento de NF-e homologado");
            }
            return Responder(retorno, "retEnvEvento", retorno.cStat, retorno.xMotivo, protNFe.Elemento("chNFe", chaveNFe), protNFe.Elemento("xJust", justificativa));
        }

        public RetornoBasico<retInutNFe> NfeInutilizacao(string cnpj, int ano, ModeloDocumento modelo, int serie, int numeroInicial, int numeroFinal, string justificativa)
        {
            var numeros = Enumerable.Range(numeroInicial, numeroFinal - numeroInicial + 1).ToList();
            var infInut = new infInut();
            if (numeros.Any(numero => Inutilizado(cnpj, (int)modelo, serie, numero)))
                (infInut.cStat, infInut.xMotivo) = (256, "Rejeicao: Uma NF-e da faixa ja esta inutilizada na Base de dados da SEFAZ");
            else if (Ler().Any(linha => linha[0] == "NFe" && linha[1].Substring(6, 14) == cnpj && int.Parse(linha[1].Substring(20, 2)) == (int)modelo
                                        && int.Parse(linha[1].Substring(22, 3)) == serie && numeros.Contains(int.Parse(linha[1].Substring(25, 9)))))
                (infInut.cStat, infInut.xMotivo) = (241, "Rejeicao: Um numero da faixa ja foi utilizado");
            else
            {
                infInut.nProt = NovoProtocolo();
                numeros.ForEach(numero => Gravar("INUT", cnpj, ((int)modelo).ToString(), serie.ToString(), numero.ToString(), infInut.nProt));
                (infInut.cStat, infInut.xMotivo) = (102, "Inutilizacao de numero homologado");
            }
            return Responder(new retInutNFe { infInut = infInut }, "retInutNFe", infInut.cStat, infInut.xMotivo,
                protNFe.Elemento("ano", ano), protNFe.Elemento("CNPJ", cnpj), protNFe.Elemento("mod", (int)modelo), protNFe.Elemento("serie", serie),
                protNFe.Elemento("nNFIni", numeroInicial), protNFe.Elemento("nNFFin", numeroFinal), protNFe.Elemento("nProt", infInut.nProt));
        }

        public RetornoBasico<retConsSitNFe> NfeConsultaProtocolo(string chave)
        {
            var nota = Nota(chave);
            var retorno = new retConsSitNFe();
            if (nota == null)
                (retorno.cStat, retorno.xMotivo) = (217, "Rejeicao: NF-e nao consta na base de dados da SEFAZ");
            else
            {
                (retorno.cStat, retorno.xMotivo) = nota[2] == "101" ? (101, "Cancelamento de NF-e homologado") : (100, "Autorizado o uso da NF-e");
                retorno.protNFe = Protocolo(chave, 100, "Autorizado o uso da NF-e", null, nota[3]);
            }
            return Responder(retorno, "retConsSitNFe", retorno.cStat, retorno.xMotivo, protNFe.Elemento("chNFe", chave), retorno.protNFe?.GetXml());
        }

        private RetornoBasico<TRetorno> Responder<TRetorno>(TRetorno retorno, string nome, int cStat, string xMotivo, params XElement[] elementos)
        {
            var xml = new XElement(ExtNFe.Ns + nome, new XAttribute("versao", "4.00"),
                protNFe.Elemento("tpAmb", (int)_cfg.tpAmb), protNFe.Elemento("verAplic", _verAplic), protNFe.Elemento("cStat", cStat),
                protNFe.Elemento("xMotivo", xMotivo), protNFe.Elemento("cUF", (int)_cfg.cUF),
                protNFe.Elemento("dhRecbto", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz")), elementos);
            return new RetornoBasico<TRetorno> { Retorno = retorno, RetornoCompletoStr = xml.ToString(SaveOptions.DisableFormatting) };
        }

        private protNFe Protocolo(string chave, int cStat, string xMotivo, string xml, string nProt = null)
        {
            nProt = nProt ?? NovoProtocolo();
            using (var sha1 = SHA1.Create())
                return new protNFe
                {
                    infProt = new infProt
                    {
                        Id = "ID" + nProt,
                        tpAmb = _cfg.tpAmb,
                        verAplic = _verAplic,
                        chNFe = chave,
                        dhRecbto = DateTime.Now,
                        nProt = nProt,
                        digVal = xml == null ? null : Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(xml))),
                        cStat = cStat,
                        xMotivo = xMotivo
                    }
                };
        }

        private string NovoProtocolo() => $"1{(int)_cfg.cUF:00}{DateTime.Now:yy}{Ler().Count + 1:0000000000}";

        private static bool IsChaveValida(string chave)
        {
            if (chave == null || chave.Length != 44 || !chave.All(char.IsDigit)) return false;
            var soma = 0;
            for (var i = 42; i >= 0; i--)
                soma += (chave[i] - '0') * (2 + (42 - i) % 8);
            var digito = soma % 11 < 2 ? 0 : 11 - soma % 11;
            return chave[43] - '0' == digito;
        }

        /// <summary>The last record of the note: NFe, key, state (100 or 101), protocol.</summary>
        private string[] Nota(string chave) => Ler().LastOrDefault(linha => linha[0] == "NFe" && linha[1] == chave);

        private bool Inutilizado(string cnpj, int modelo, int serie, int numero) =>
            Ler().Any(linha => linha[0] == "INUT" && linha[1] == cnpj && linha[2] == modelo.ToString() && linha[3] == serie.ToString() && linha[4] == numero.ToString());

        private List<string[]> Ler() => File.Exists(Arquivo) ? File.ReadAllLines(Arquivo).Select(linha => linha.Split('|')).ToList() : new List<string[]>();

        private void Gravar(params string[] campos)
        {
            Directory.CreateDirectory(Pasta);
            File.AppendAllText(Arquivo, string.Join("|", campos) + Environment.NewLine);
        }
    }
}
