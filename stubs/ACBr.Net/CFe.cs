/*
 * REPLACEMENT of the CF-e classes of ACBr.Net.Sat (outside library, not served here). CFe and
 * CFeCanc read a CF-e XML into classes that write back the same XML under the layout's element
 * names. The sale keeps every element it does not name as it came; the cancellation has the
 * typed members the monitor fills, written in the layout's formats.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ACBr.Net.DFe.Core.Common;

namespace ACBr.Net.Sat
{
    public abstract class CFeDocumento<T> where T : CFeDocumento<T>
    {
        public static T Load(string xml, Encoding encoding = null)
        {
            if (string.IsNullOrWhiteSpace(xml)) return null;
            try
            {
                using (var leitor = new StringReader(xml))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(leitor);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>The XML without declaration or namespaces, as the SAT takes it.</summary>
        internal string GetXmlSat()
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (var texto = new StringWriter())
            {
                using (var escritor = XmlWriter.Create(texto, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new XmlSerializer(typeof(T)).Serialize(escritor, this, namespaces);
                return texto.ToString();
            }
        }

        internal static string Texto(int valor, string formato) => valor == 0 ? null : valor.ToString(formato);
        internal static int Inteiro(string texto) => int.TryParse(texto, out var valor) ? valor : 0;
        internal static string Data(DateTime valor, string formato) => valor == default ? null : valor.ToString(formato);
        internal static DateTime Data(string texto, string formato) =>
            DateTime.TryParseExact(texto, formato, CultureInfo.InvariantCulture, DateTimeStyles.None, out var valor) ? valor : default;
    }

    [XmlRoot("CFe")]
    public class CFe : CFeDocumento<CFe>
    {
        [XmlElement("infCFe")] public InfCFe InfCFe { get; set; }
        /// <summary>The signature and any other element after infCFe.</summary>
        [XmlAnyElement] public XmlElement[] Outros { get; set; }
    }

    public class InfCFe
    {
        [XmlAttribute("Id")] public string Id { get; set; }
        [XmlAttribute("versao")] public string Versao { get; set; }
        [XmlAttribute("versaoDadosEnt")] public string VersaoDadosEnt { get; set; }
        [XmlAttribute("versaoSB")] public string VersaoSB { get; set; }
        [XmlElement("ide")] public CFeIde Ide { get; set; }
        [XmlElement("emit")] public CFeEmit Emit { get; set; }
        /// <summary>dest, det, total, pgto and infAdic, in their order.</summary>
        [XmlAnyElement] public XmlElement[] Elementos { get; set; }

        internal string Valor(string elemento, string filho) =>
            Elementos?.FirstOrDefault(e => e.Name == elemento)?[filho]?.InnerText;
    }

    public class CFeIde
    {
        [XmlElement("cUF")] public string CUF { get; set; }
        [XmlElement("cNF")] public string CNF { get; set; }
        [XmlElement("mod")] public string Mod { get; set; }
        [XmlElement("nserieSAT")] public string NSerieSAT { get; set; }
        [XmlElement("nCFe")] public string NCFe { get; set; }
        [XmlElement("dEmi")] public string DEmi { get; set; }
        [XmlElement("hEmi")] public string HEmi { get; set; }
        [XmlElement("cDV")] public string CDV { get; set; }
        [XmlElement("tpAmb")] public string TpAmb { get; set; }
        [XmlElement("CNPJ")] public string CNPJ { get; set; }
        [XmlElement("signAC")] public string SignAC { get; set; }
        [XmlElement("assinaturaQRCODE")] public string AssinaturaQrcode { get; set; }
        [XmlElement("numeroCaixa")] public string NumeroCaixa { get; set; }
    }

    /// <summary>The sale's emitter: the cancellation's, then the tax regime.</summary>
    public class CFeEmit : CFeCancEmit
    {
        [XmlElement("cRegTrib")] public string CRegTrib { get; set; }
        [XmlElement("cRegTribISSQN")] public string CRegTribISSQN { get; set; }
        [XmlElement("indRatISSQN")] public string IndRatISSQN { get; set; }
    }

    public class CFeEnderEmit
    {
        [XmlElement("xLgr")] public string XLgr { get; set; }
        [XmlElement("nro")] public string Nro { get; set; }
        [XmlElement("xCpl")] public string XCpl { get; set; }
        [XmlElement("xBairro")] public string XBairro { get; set; }
        [XmlElement("xMun")] public string XMun { get; set; }
        [XmlElement("CEP")] public string CEP { get; set; }
    }

    [XmlRoot("CFeCanc")]
    public class CFeCanc : CFeDocumento<CFeCanc>
    {
        [XmlElement("infCFe")] public CancInfCFe InfCFe { get; set; }
        [XmlAnyElement] public XmlElement[] Outros { get; set; }
    }

    public class CancInfCFe
    {
        [XmlAttribute("Id")] public string Id { get; set; }
        [XmlAttribute("chCanc")] public string ChCanc { get; set; }
        [XmlAttribute("versao")] public decimal Versao { get; set; }
        public bool ShouldSerializeVersao() => Versao != 0;
        [XmlIgnore] public DateTime? DhEmissao { get; set; }
        [XmlIgnore] public DateTime DEmi { get; set; }
        [XmlIgnore] public DateTime HEmi { get; set; }
        [XmlElement("dEmi")] public string DEmiXml { get => CFeCanc.Data(DEmi, "yyyyMMdd"); set => DEmi = CFeCanc.Data(value, "yyyyMMdd"); }
        [XmlElement("hEmi")] public string HEmiXml { get => CFeCanc.Data(HEmi, "HHmmss"); set => HEmi = CFeCanc.Data(value, "HHmmss"); }
        [XmlElement("ide")] public CFeCancIde Ide { get; set; }
        [XmlElement("emit")] public CFeCancEmit Emit { get; set; }
        [XmlElement("dest")] public CFeCancDest Dest { get; set; }
        [XmlElement("total")] public CFeCancTotal Total { get; set; }
        [XmlElement("infAdic")] public CFeCancInfAdic InfAdic { get; set; }
    }

    public class CFeCancIde
    {
        [XmlIgnore] public DFeCodUF? UF { get; set; }
        [XmlIgnore] public int CNf { get; set; }
        [XmlIgnore] public int Modelo { get; set; }
        [XmlIgnore] public int NSerieSAT { get; set; }
        [XmlIgnore] public int NCFe { get; set; }
        [XmlIgnore] public DateTime? DhEmissao { get; set; }
        [XmlIgnore] public DateTime DEmi { get; set; }
        [XmlIgnore] public DateTime HEmi { get; set; }
        [XmlIgnore] public int CDv { get; set; }
        [XmlIgnore] public int NumeroCaixa { get; set; }

        [XmlElement("cUF")] public string UFXml { get => UF.HasValue ? ((int)UF).ToString() : null; set => UF = CFeCanc.Inteiro(value) > 0 ? (DFeCodUF?)CFeCanc.Inteiro(value) : null; }
        [XmlElement("cNF")] public string CNfXml { get => CFeCanc.Texto(CNf, "D6"); set => CNf = CFeCanc.Inteiro(value); }
        [XmlElement("mod")] public string ModeloXml { get => CFeCanc.Texto(Modelo, "D2"); set => Modelo = CFeCanc.Inteiro(value); }
        [XmlElement("nserieSAT")] public string NSerieSATXml { get => CFeCanc.Texto(NSerieSAT, "D9"); set => NSerieSAT = CFeCanc.Inteiro(value); }
        [XmlElement("nCFe")] public string NCFeXml { get => CFeCanc.Texto(NCFe, "D6"); set => NCFe = CFeCanc.Inteiro(value); }
        [XmlElement("dEmi")] public string DEmiXml { get => CFeCanc.Data(DEmi, "yyyyMMdd"); set => DEmi = CFeCanc.Data(value, "yyyyMMdd"); }
        [XmlElement("hEmi")] public string HEmiXml { get => CFeCanc.Data(HEmi, "HHmmss"); set => HEmi = CFeCanc.Data(value, "HHmmss"); }
        [XmlElement("cDV")] public string CDvXml { get => NCFe == 0 ? null : CDv.ToString(); set => CDv = CFeCanc.Inteiro(value); }
        [XmlElement("CNPJ")] public string CNPJ { get; set; }
        [XmlElement("signAC")] public string SignAC { get; set; }
        [XmlElement("assinaturaQRCODE")] public string AssinaturaQrcode { get; set; }
        [XmlElement("numeroCaixa")] public string NumeroCaixaXml { get => CFeCanc.Texto(NumeroCaixa, "D3"); set => NumeroCaixa = CFeCanc.Inteiro(value); }
    }

    public class CFeCancEmit
    {
        [XmlElement("CNPJ")] public string CNPJ { get; set; }
        [XmlElement("xNome")] public string XNome { get; set; }
        [XmlElement("xFant")] public string XFant { get; set; }
        [XmlElement("enderEmit")] public CFeEnderEmit EnderEmit { get; set; }
        [XmlElement("IE")] public string IE { get; set; }
        [XmlElement("IM")] public string IM { get; set; }
    }

    public class CFeCancDest
    {
        [XmlElement("CNPJ")] public string CNPJ { get; set; }
        [XmlElement("CPF")] public string CPF { get; set; }
    }

    public class CFeCancTotal
    {
        [XmlIgnore] public decimal VCFe { get; set; }
        [XmlElement("vCFe")] public string VCFeXml { get => VCFe == 0 ? null : VCFe.ToString("0.00", CultureInfo.InvariantCulture); set => VCFe = decimal.Parse(value, CultureInfo.InvariantCulture); }
    }

    public class CFeCancInfAdic
    {
        [XmlElement("obsFisco")] public string ObsFisco { get; set; }
    }
}
