using MeuVirtualMonitor.Domain.Entities;

namespace MeuVirtualMonitor.Domain.Services
{
    public interface IImpressoraAppService
    {
        string GetNomeImpressoraFila(int fila);
        string GetCompartilhamentoImpressoraFila(int fila);
        Impressora BuscarImpressoraPorFila(int fila);
        void SalvarImpressora(int fila, string nome, string compartilhamento, string descricao, string porta);
        void RemoverImpressora(int fila);

        System.Collections.Generic.List<Impressora> GetImpressoras();
    }
}
