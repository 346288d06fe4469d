/*
 * REPLACEMENT of the NF-e classes and settings of the NF-e and DF-e libraries (outside code, not
 * served here), written from the monitor's calls. ExtNFe and ExtNfeProc read NF-e and nfeProc XML
 * (namespace http://www.portalfiscal.inf.br/nfe) into the members the monitor reads, keeping the
 * note's own XML so that it is written back as it came. The enums keep the numeric values the
 * monitor's casts need.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using DFe.Classes.Entidades;
using DFe.Classes.Flags;
using DFe.Utils;
using NFe.Classes.Informacoes.Identificacao;
using NFe.Classes.Informacoes.Identificacao.Tipos;
using NFe.Classes.Protocolo;

namespace DFe.Classes.Flags
{
    public enum ModeloDocumento { NFe = 55, NFCe = 65 }
    public enum TipoAmbiente { Producao = 1, Homologacao = 2 }
    public enum VersaoServico { Versao400 = 400 }
}

namespace DFe.Classes.Entidades
{
    /// <summary>States by their IBGE codes.</summary>
    public enum Estado
    {
        RO = 11, AC = 12, AM = 13, RR = 14, PA = 15, AP = 16, TO = 17,
        MA = 21, PI = 22, CE = 23, RN = 24, PB = 25, PE = 26, AL = 27, SE = 28, BA = 29,
        MG = 31, ES = 32, RJ = 33, SP = 35,
        PR = 41, SC = 42, RS = 43,
        MS = 50, MT = 51, GO = 52, DF = 53
    }
}

namespace DFe.Utils
{
    public enum TipoCertificado { A1Arquivo, A1Repositorio }

    public class ConfiguracaoCertificado
    {
        public TipoCertificado TipoCertificado { get; set; }
        public string Arquivo { get; set; }
        public string Senha { get; set; }
        public string Serial { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Identificacao.Tipos
{
    /// <summary>tpEmis codes of the layout.</summary>
    public enum TipoEmissao { teNormal = 1, teFSIA = 2, teSCAN = 3, teEPEC = 4, teFSDA = 5, teSVCAN = 6, teSVCRS = 7, teOffLine = 9 }
}

namespace NFe.Classes.Servicos.Tipos
{
    public enum IndicadorSincronizacao { Assincrono = 0, Sincrono = 1 }
}

namespace NFe.Classes.Informacoes.Emitente
{
    public enum CRT { SimplesNacional = 1, SimplesNacionalExcessoSublimite = 2, RegimeNormal = 3 }

    public class emit
    {
        public string CNPJ { get; set; }
        public CRT CRT { get; set; }
    }
}

namespace NFe.Classes.Informacoes.Identificacao
{
    public class ide
    {
        public ModeloDocumento mod { get; set; }
        public TipoEmissao tpEmis { get; set; }
    }
}

namespace NFe.Classes.Protocolo
{
    public class protNFe
    {
        public infProt infProt { get; set; }

        internal XElement GetXml() => new XElement(global::NFe.Utils.NFe.ExtNFe.Ns + "protNFe", new XAttribute("versao", "4.00"),
            new XElement(global::NFe.Utils.NFe.ExtNFe.Ns + "infProt", infProt.Id == null ? null : new XAttribute("Id", infProt.Id),
                Elemento("tpAmb", (int)infProt.tpAmb), Elemento("verAplic", infProt.verAplic), Elemento("chNFe", infProt.chNFe),
                Elemento("dhRecbto", infProt.dhRecbto.ToString("yyyy-MM-ddTHH:mm:sszzz")), Elemento("nProt", infProt.nProt),
                Elemento("digVal", infProt.digVal), Elemento("cStat", infProt.cStat), Elemento("xMotivo", infProt.xMotivo)));

        internal static XElement Elemento(string nome, object valor) => valor == null ? null : new XElement(global::NFe.Utils.NFe.ExtNFe.Ns + nome, valor);
    }

    public class infProt
    {
        public string Id { get; set; }
        public TipoAmbiente tpAmb { get; set; }
        public string verAplic { get; set; }
        public string chNFe { get; set; }
        public DateTime dhRecbto { get; set; }
        public string nProt { get; set; }
        public string digVal { get; set; }
        public int cStat { get; set; }
        public string xMotivo { get; set; }
    }
}

namespace NFe.Classes
{
    public class NFe
    {
        public infNFe infNFe { get; set; }

        /// <summary>The note's NFe element, as it was read.</summary>
        internal XElement Xml { get; set; }

        /// <summary>The text of the first element named by the path of local names, below infNFe.</summary>
        internal string Valor(params string[] caminho) =>
            caminho.Aggregate(Xml?.Element(global::NFe.Utils.NFe.ExtNFe.Ns + "infNFe"), (elemento, nome) => elemento?.Element(global::NFe.Utils.NFe.ExtNFe.Ns + nome))?.Value;
    }

    public class infNFe
    {
        public string Id { get; set; }
        public ide ide { get; set; }
    }

    public class nfeProc
    {
        public NFe NFe { get; set; }
        public protNFe protNFe { get; set; }

        internal XElement GetXml() => new XElement(global::NFe.Utils.NFe.ExtNFe.Ns + "nfeProc", new XAttribute("versao", "4.00"), NFe.Xml, protNFe?.GetXml());
    }
}

namespace NFe.Utils
{
    public enum VersaoQrCode { QrCodeVersao1 = 1 }

    public class ConfiguracaoServico
    {
        public ModeloDocumento ModeloDocumento { get; set; }
        public TipoAmbiente tpAmb { get; set; }
        public TipoEmissao tpEmis { get; set; }
        public Estado cUF { get; set; }
        public bool SalvarXmlServicos { get; set; }
        public string DiretorioSalvarXml { get; set; }
        public string DiretorioSchemas { get; set; }
        public int TimeOut { get; set; }
        public ConfiguracaoCertificado Certificado { get; set; } = new ConfiguracaoCertificado();
        public SecurityProtocolType ProtocoloDeSeguranca { get; set; }
        public VersaoServico VersaoNfeStatusServico { get; set; }
        public VersaoServico VersaoNFeAutorizacao { get; set; }
        public VersaoServico VersaoNfeConsultaCadastro { get; set; }
        public VersaoServico VersaoNfeConsultaDest { get; set; }
        public VersaoServico VersaoNfeConsultaProtocolo { get; set; }
        public VersaoServico VersaoNFeDistribuicaoDFe { get; set; }
        public VersaoServico VersaoNfeDownloadNF { get; set; }
        public VersaoServico VersaoNfeInutilizacao { get; set; }
        public VersaoServico VersaoNfeRecepcao { get; set; }
        public VersaoServico VersaoNFeRetAutorizacao { get; set; }
        public VersaoServico VersaoNfeRetRecepcao { get; set; }
        public VersaoServico VersaoRecepcaoEventoCceCancelamento { get; set; }
        public VersaoServico VersaoRecepcaoEventoEpec { get; set; }
        public VersaoServico VersaoRecepcaoEventoManifestacaoDestinatario { get; set; }
    }
}

namespace NFe.Utils.NFe
{
    public static class ExtNFe
    {
        internal static readonly XNamespace Ns = "http://www.portalfiscal.inf.br/nfe";

        /// <summary>Reads the NFe element of the text, itself or inside another; null without one.</summary>
        public static Classes.NFe CarregarDeXmlString(this Classes.NFe nfe, string xml)
        {
            var raiz = Ler(xml);
            var elemento = raiz?.Name == Ns + "NFe" ? raiz : raiz?.Descendants(Ns + "NFe").FirstOrDefault();
            var ide = elemento?.Element(Ns + "infNFe")?.Element(Ns + "ide");
            if (ide == null) return null;
            nfe.Xml = elemento;
            nfe.infNFe = new Classes.infNFe
            {
                Id = elemento.Element(Ns + "infNFe").Attribute("Id")?.Value,
                ide = new ide
                {
                    mod = (ModeloDocumento)(int?)ide.Element(Ns + "mod"),
                    tpEmis = (TipoEmissao)((int?)ide.Element(Ns + "tpEmis") ?? 1)
                }
            };
            return nfe;
        }

        internal static XElement Ler(string xml)
        {
            try
            {
                return string.IsNullOrWhiteSpace(xml) ? null : XElement.Parse(xml);
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }

    public static class ExtNfeProc
    {
        /// <summary>Reads an nfeProc: the note and its authorization protocol; null for any other text.</summary>
        public static Classes.nfeProc CarregarDeXmlString(this Classes.nfeProc proc, string xml)
        {
            var raiz = ExtNFe.Ler(xml);
            if (raiz?.Name != ExtNFe.Ns + "nfeProc") return null;
            proc.NFe = new Classes.NFe().CarregarDeXmlString(xml);
            var inf = raiz.Element(ExtNFe.Ns + "protNFe")?.Element(ExtNFe.Ns + "infProt");
            if (proc.NFe == null || inf == null) return proc.NFe == null ? null : proc;
            string Valor(string nome) => inf.Element(ExtNFe.Ns + nome)?.Value;
            proc.protNFe = new protNFe
            {
                infProt = new infProt
                {
                    Id = inf.Attribute("Id")?.Value,
                    tpAmb = (TipoAmbiente)int.Parse(Valor("tpAmb") ?? "0"),
                    verAplic = Valor("verAplic"),
                    chNFe = Valor("chNFe"),
                    dhRecbto = DateTime.Parse(Valor("dhRecbto"), CultureInfo.InvariantCulture),
                    nProt = Valor("nProt"),
                    digVal = Valor("digVal"),
                    cStat = int.Parse(Valor("cStat") ?? "0"),
                    xMotivo = Valor("xMotivo")
                }
            };
            return proc;
        }
    }
}
