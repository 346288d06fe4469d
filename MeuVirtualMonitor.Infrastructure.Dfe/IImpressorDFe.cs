/*
 * Declares the DANFE printer contract that DfeAppService.GetImpressor returns for ImpressorNfce
 * and ImpressorNfe: PDF export, printing with optional dialog and printer name, and preview.
 */
using MeuVirtualMonitor.Domain.Services;
using NFe.Danfe.Base;
using NFe.Danfe.Fast;
using NFe.Classes.Informacoes.Identificacao.Tipos;
using MeuFrameWork.CrossCutting;
using NFe.Classes.Informacoes.Emitente;
using DFe.Classes.Flags;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public interface IImpressorDFe
    {
        void ExportarPdf(string arquivo);

        void Imprimir(bool exibirDialogo = true, string impressora = "");

        void Visualizar(bool modal = true);
    }
}
