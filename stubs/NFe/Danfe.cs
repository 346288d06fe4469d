/*
 * STAND-IN for the DANFE renderers of the NF-e libraries (DanfeFrNfce, DanfeFrNfe; not served
 * here): they do not render the report. Each prints a few text lines of the note (emitter, items
 * as the detail choice says, total, key, protocol, contingency, cancelled or not, and the detail
 * and QR-layout choices it was given) with the logo above them, through System.Drawing.Printing to
 * the printer it is given, the default one when empty. ExportarPdf prints to the file named, in
 * the print system's own format; Visualizar shows the print preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using NFe.Classes;
using NFe.Classes.Informacoes.Identificacao.Tipos;
using NFe.Danfe.Base.NFCe;
using NFe.Danfe.Base.NFe;
using NFe.Utils;
using NFe.Utils.NFe;

namespace NFe.Danfe.Base.NFCe
{
    public enum NfceDetalheVendaNormal { NaoImprimir = 0, UmaLinha = 1, DetalharSomenteOITENSComCampoNnegritoENNOSubItensEmNegritoSemNumeroContinuado = 2 }
    public enum NfceDetalheVendaContigencia { NaoImprimir = 0, UmaLinha = 1, DetalharSomenteOITENSComCampoNnegritoENNOSubItensEmNegritoSemNumeroContinuado = 2 }
    public enum NfceModoImpressao { Padrao }
    public enum NfceLayoutQrCode { Abaixo = 0, Lateral = 1 }

    public class ConfiguracaoDanfeNfce
    {
        public ConfiguracaoDanfeNfce(NfceDetalheVendaNormal detalheVendaNormal, NfceDetalheVendaContigencia detalheVendaContigencia, byte[] logoMarca = null,
            bool exibirResumoCanhoto = true, float tamanhoMargemEsquerda = 2.5f, float tamanhoMargemSuperior = 2.5f, NfceModoImpressao modoImpressao = default,
            bool documentoCancelado = false, NfceLayoutQrCode layout = default, VersaoQrCode versaoQrCode = VersaoQrCode.QrCodeVersao1)
        {
            DetalheVendaNormal = detalheVendaNormal;
            DetalheVendaContigencia = detalheVendaContigencia;
            LogoMarca = logoMarca;
            DocumentoCancelado = documentoCancelado;
            Layout = layout;
        }

        public NfceDetalheVendaNormal DetalheVendaNormal { get; }
        public NfceDetalheVendaContigencia DetalheVendaContigencia { get; }
        public byte[] LogoMarca { get; }
        public bool DocumentoCancelado { get; }
        public NfceLayoutQrCode Layout { get; }
    }
}

namespace NFe.Danfe.Base.NFe
{
    public class ConfiguracaoDanfeNfe
    {
        public ConfiguracaoDanfeNfe(byte[] logomarca = null, bool exibirResumoCanhoto = true, bool documentoCancelado = false, bool exibirPaginadorContinuacao = true)
        {
            Logomarca = logomarca;
            DocumentoCancelado = documentoCancelado;
        }

        public byte[] Logomarca { get; }
        public bool DocumentoCancelado { get; }
    }
}

namespace NFe.Danfe.Fast
{
    public abstract class DanfeTexto
    {
        protected readonly nfeProc Proc;

        protected DanfeTexto(nfeProc proc)
        {
            Proc = proc;
        }

        protected abstract byte[] Logo { get; }
        protected abstract IEnumerable<string> Linhas();

        public void Imprimir(bool exibirDialogo = true, string impressora = "")
        {
            using (var documento = Documento(impressora))
            {
                if (exibirDialogo)
                    using (var dialogo = new PrintDialog { Document = documento })
                        if (dialogo.ShowDialog() != DialogResult.OK) return;
                documento.Print();
            }
        }

        public void ExportarPdf(string arquivo)
        {
            using (var documento = Documento(null))
            {
                documento.PrinterSettings.PrintToFile = true;
                documento.PrinterSettings.PrintFileName = arquivo;
                documento.Print();
            }
        }

        public void Visualizar(bool modal = true)
        {
            var preview = new PrintPreviewDialog { Document = Documento(null) };
            if (modal) preview.ShowDialog();
            else preview.Show();
        }

        protected string Valor(params string[] caminho) => Proc.NFe.Valor(caminho);

        protected IEnumerable<XElement> Itens() =>
            Proc.NFe.Xml.Element(ExtNFe.Ns + "infNFe").Elements(ExtNFe.Ns + "det").Select(det => det.Element(ExtNFe.Ns + "prod"));

        protected static string Texto(XElement elemento, string nome) => elemento.Element(ExtNFe.Ns + nome)?.Value;

        protected IEnumerable<string> Rodape(bool cancelado)
        {
            yield return "Chave de acesso: " + Regex.Replace(Proc.NFe.infNFe.Id.Replace("NFe", string.Empty), ".{4}", "$0 ").Trim();
            var protocolo = Proc.protNFe?.infProt;
            yield return protocolo == null ? "Sem protocolo de autorizacao" : $"Protocolo de autorizacao: {protocolo.nProt} {protocolo.dhRecbto:dd/MM/yyyy HH:mm:ss}";
            if (Proc.NFe.infNFe.ide.tpEmis == TipoEmissao.teOffLine) yield return "EMITIDA EM CONTINGENCIA";
            if (Valor("ide", "tpAmb") == "2") yield return "EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
            if (cancelado) yield return "DOCUMENTO CANCELADO";
        }

        private PrintDocument Documento(string impressora)
        {
            var linhas = Linhas().ToList();
            var documento = new PrintDocument { DocumentName = "DANFE " + Proc.NFe.infNFe.Id };
            if (!string.IsNullOrEmpty(impressora)) documento.PrinterSettings.PrinterName = impressora;
            documento.PrintPage += (sender, e) =>
            {
                using (var fonte = new Font(FontFamily.GenericMonospace, 8))
                {
                    float y = e.MarginBounds.Top;
                    if (Logo != null)
                        using (var imagem = Image.FromStream(new MemoryStream(Logo)))
                        {
                            e.Graphics.DrawImage(imagem, e.MarginBounds.Left, y);
                            y += imagem.Height + 4;
                        }
                    foreach (var linha in linhas)
                    {
                        e.Graphics.DrawString(linha, fonte, Brushes.Black, e.MarginBounds.Left, y);
                        y += fonte.GetHeight(e.Graphics);
                    }
                }
            };
            return documento;
        }
    }
}

namespace NFe.Danfe.Fast.NFCe
{
    public class DanfeFrNfce : Fast.DanfeTexto
    {
        private readonly ConfiguracaoDanfeNfce _configuracao;

        public DanfeFrNfce(nfeProc proc, ConfiguracaoDanfeNfce configuracaoDanfe, string urlQrCode = "", string urlChave = "",
            string padraoNomenclaturaDocumento = "", string tipoModalidadetemServico = "") : base(proc)
        {
            _configuracao = configuracaoDanfe;
        }

        protected override byte[] Logo => _configuracao.LogoMarca;

        protected override IEnumerable<string> Linhas()
        {
            var contingencia = Proc.NFe.infNFe.ide.tpEmis == TipoEmissao.teOffLine;
            var detalhe = contingencia ? _configuracao.DetalheVendaContigencia.ToString() : _configuracao.DetalheVendaNormal.ToString();
            var linhas = new List<string>
            {
                Valor("emit", "xNome"),
                "CNPJ " + Valor("emit", "CNPJ"),
                "DANFE NFC-e - Documento Auxiliar da Nota Fiscal de Consumidor Eletronica",
                $"Detalhe da venda: {detalhe}  QR Code: {_configuracao.Layout}"
            };
            var numero = 0;
            foreach (var prod in Itens())
            {
                numero++;
                if (detalhe == "UmaLinha")
                    linhas.Add($"{numero} {Texto(prod, "xProd")} {Texto(prod, "qCom")} x {Texto(prod, "vUnCom")} = {Texto(prod, "vProd")}");
                else if (detalhe != "NaoImprimir")
                    linhas.AddRange(new[] { $"{numero} {Texto(prod, "cProd")} {Texto(prod, "xProd")}", $"   {Texto(prod, "qCom")} {Texto(prod, "uCom")} x {Texto(prod, "vUnCom")} = {Texto(prod, "vProd")}" });
            }
            linhas.Add($"Qtd. total de itens {numero}  Valor total R$ {Valor("total", "ICMSTot", "vNF")}");
            linhas.Add($"NFC-e No. {Valor("ide", "nNF")} Serie {Valor("ide", "serie")}");
            linhas.AddRange(Rodape(_configuracao.DocumentoCancelado));
            return linhas;
        }
    }
}

namespace NFe.Danfe.Fast.NFe
{
    public class DanfeFrNfe : Fast.DanfeTexto
    {
        private readonly ConfiguracaoDanfeNfe _configuracao;

        public DanfeFrNfe(nfeProc proc, ConfiguracaoDanfeNfe configuracaoDanfe, string desenvolvedor = "", string arquivoRelatorio = "") : base(proc)
        {
            _configuracao = configuracaoDanfe;
        }

        protected override byte[] Logo => _configuracao.Logomarca;

        protected override IEnumerable<string> Linhas()
        {
            var linhas = new List<string>
            {
                "DANFE - Documento Auxiliar da Nota Fiscal Eletronica",
                $"No. {Valor("ide", "nNF")} Serie {Valor("ide", "serie")}  Natureza: {Valor("ide", "natOp")}",
                $"Emitente: {Valor("emit", "xNome")} CNPJ {Valor("emit", "CNPJ")}",
                $"Destinatario: {Valor("dest", "xNome")} {Valor("dest", "CNPJ") ?? Valor("dest", "CPF")}"
            };
            linhas.AddRange(Itens().Select(prod => $"{Texto(prod, "cProd")} {Texto(prod, "xProd")} {Texto(prod, "qCom")} {Texto(prod, "uCom")} x {Texto(prod, "vUnCom")} = {Texto(prod, "vProd")}"));
            linhas.Add("Valor total da nota R$ " + Valor("total", "ICMSTot", "vNF"));
            linhas.AddRange(Rodape(_configuracao.DocumentoCancelado));
            return linhas;
        }
    }
}
