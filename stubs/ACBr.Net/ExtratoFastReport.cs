/*
 * STAND-IN for ACBr.Net.Sat.Extrato.FastReport, the CF-e receipt renderer (not served here): it
 * does not render the report. It prints a few text lines of the CF-e (emitter, number, items
 * unless summarised, total, key; for a cancellation the cancelled key and the total) with the logo
 * above them, through System.Drawing.Printing to Impressora. MostrarSetup shows the print dialog
 * first and MostrarPreview shows the preview instead of printing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ACBr.Net.DFe.Core.Common;

namespace ACBr.Net.Sat.Extrato.FastReport
{
    public class ExtratoFastReport
    {
        public FiltroDFeReport Filtro { get; set; }
        public bool DescricaoUmaLinha { get; set; }
        public ExtratoLayOut LayOut { get; set; }
        public int EspacoFinal { get; set; }
        public string Impressora { get; set; }
        public Image Logo { get; set; }
        public bool MostrarPreview { get; set; }
        public bool MostrarSetup { get; set; }
        public string NomeArquivo { get; set; }
        public int NumeroCopias { get; set; }
        public string Site { get; set; }
        public string SoftwareHouse { get; set; }

        public void ImprimirExtrato(CFe cfe) => Imprimir("Extrato CF-e", Linhas(cfe, false));

        public void ImprimirExtratoResumido(CFe cfe) => Imprimir("Extrato CF-e resumido", Linhas(cfe, true));

        public void ImprimirExtratoCancelamento(CFeCanc cfeCanc, DFeTipoAmbiente ambiente)
        {
            var inf = cfeCanc.InfCFe;
            var linhas = new List<string>
            {
                inf.Emit?.XNome ?? inf.Emit?.XFant,
                "CNPJ " + inf.Emit?.CNPJ + "  IE " + inf.Emit?.IE,
                "Extrato No. " + inf.Ide?.NCFeXml,
                "CUPOM FISCAL ELETRONICO - SAT",
                "CANCELAMENTO",
                "DADOS DO CUPOM FISCAL ELETRONICO CANCELADO",
                "CPF/CNPJ do consumidor: " + (inf.Dest?.CNPJ ?? inf.Dest?.CPF),
                "TOTAL R$ " + inf.Total?.VCFeXml,
                "Chave cancelada: " + Chave(inf.ChCanc),
                "DADOS DO CUPOM FISCAL ELETRONICO DE CANCELAMENTO",
                "SAT No. " + inf.Ide?.NSerieSATXml + "  " + inf.DEmi.ToString("dd/MM/yyyy") + " " + inf.HEmi.ToString("HH:mm:ss"),
                "Chave: " + Chave(inf.Id)
            };
            if (ambiente == DFeTipoAmbiente.Homologacao)
                linhas.Insert(0, "AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
            Imprimir("Extrato CF-e cancelamento", linhas);
        }

        private List<string> Linhas(CFe cfe, bool resumido)
        {
            var inf = cfe.InfCFe;
            var linhas = new List<string>
            {
                inf.Emit?.XNome ?? inf.Emit?.XFant,
                "CNPJ " + inf.Emit?.CNPJ + "  IE " + inf.Emit?.IE,
                "Extrato No. " + inf.Ide?.NCFe,
                "CUPOM FISCAL ELETRONICO - SAT"
            };
            if (inf.Ide?.TpAmb == "2")
                linhas.Insert(0, "AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
            if (!resumido)
                foreach (var det in inf.Elementos?.Where(e => e.Name == "det") ?? Enumerable.Empty<System.Xml.XmlElement>())
                    linhas.Add($"{det.GetAttribute("nItem")} {det["prod"]?["xProd"]?.InnerText} {det["prod"]?["qCom"]?.InnerText} x {det["prod"]?["vUnCom"]?.InnerText}");
            linhas.Add("TOTAL R$ " + inf.Valor("total", "vCFe"));
            linhas.Add("SAT No. " + inf.Ide?.NSerieSAT + "  " + inf.Ide?.DEmi + " " + inf.Ide?.HEmi);
            linhas.Add("Chave: " + Chave(inf.Id));
            return linhas;
        }

        private static string Chave(string id) => Regex.Replace((id ?? string.Empty).Replace("CFe", string.Empty), ".{4}", "$0 ").Trim();

        private void Imprimir(string nome, List<string> linhas)
        {
            linhas.AddRange(new[] { SoftwareHouse, Site }.Where(texto => !string.IsNullOrEmpty(texto)));
            linhas.AddRange(Enumerable.Repeat(string.Empty, Math.Max(0, EspacoFinal)));
            using (var documento = new PrintDocument { DocumentName = nome })
            using (var fonte = new Font(FontFamily.GenericMonospace, 8))
            {
                if (!string.IsNullOrEmpty(Impressora)) documento.PrinterSettings.PrinterName = Impressora;
                documento.PrinterSettings.Copies = (short)Math.Max(1, NumeroCopias);
                documento.PrintPage += (sender, e) =>
                {
                    float y = e.MarginBounds.Top;
                    if (Logo != null)
                    {
                        e.Graphics.DrawImage(Logo, e.MarginBounds.Left, y);
                        y += Logo.Height + 4;
                    }
                    foreach (var linha in linhas)
                    {
                        e.Graphics.DrawString(linha ?? string.Empty, fonte, Brushes.Black, e.MarginBounds.Left, y);
                        y += fonte.GetHeight(e.Graphics);
                    }
                };
                if (MostrarSetup)
                    using (var dialogo = new PrintDialog { Document = documento })
                        if (dialogo.ShowDialog() != DialogResult.OK) return;
                if (MostrarPreview)
                    using (var preview = new PrintPreviewDialog { Document = documento })
                        preview.ShowDialog();
                else
                    documento.Print();
            }
        }
    }
}
