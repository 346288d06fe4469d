/*
 * Page arithmetic over a total record count: number of pages, first and last record index of a
 * page, and a Next cursor that walks pages from one.
 */
namespace MeuFrameWork.CrossCutting {
    public class PaginacaoModel {
        public int QtdeRegistro { get; private set; }
        public int QtdeTotal { get; private set; }
        public int NumeroPagina { get; private set; }

        /// <summary>
        /// Rounds up by adding QtdeSobra: with 10 per page and 25 in total, QtdeResto is 5,
        /// QtdeSobra is 5, and QtdePagina is (25+5)/10 = 3.
        /// </summary>
        public int QtdePagina => QtdeRegistro > 0 ? (QtdeTotal + QtdeSobra) / QtdeRegistro : 0;
        public int QtdeResto => QtdeRegistro > 0 ? QtdeTotal % QtdeRegistro : 0;
        public int QtdeSobra => QtdeResto > 0 ? QtdeRegistro - QtdeResto : 0;
        public int QtdeRestante => NumeroPagina == QtdePagina ? QtdeRegistro - QtdeSobra : QtdeRegistro;

        /// <summary>
        /// Zero-based: in that example page 3 starts at 20, and RegistroFinal adds QtdeRestante 5
        /// to end at 25.
        /// </summary>
        public int RegistroInicial => QtdeTotal > 0 ? (NumeroPagina - 1) * QtdeRegistro : 0;
        public int RegistroFinal => RegistroInicial + QtdeRestante;

        public static PaginacaoModel New(int qtdeRegistro, int qtdeTotal, int numeroPagina = 0) => new PaginacaoModel
        {
            QtdeRegistro = qtdeRegistro,
            QtdeTotal = qtdeTotal,
            NumeroPagina = numeroPagina
        };

        public void Reset()
        {
            NumeroPagina = 0;
        }

        /// <summary>
        /// After New or Reset the page is 0, so the first call moves to page 1; it returns false
        /// once it passes the last page.
        /// </summary>
        public bool Next()
        {
            NumeroPagina++;
            return NumeroPagina <= QtdePagina;
        }
    }
}
