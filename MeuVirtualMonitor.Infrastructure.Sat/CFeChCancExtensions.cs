/*
 * Splits a CFe access key into the identification fields of a cancellation. After an optional CFe
 * prefix, it reads fixed-width slices in order: 2 for UF, 4 for year-month, 14 for CNPJ, 2 for
 * model, 9 for SAT serial, 6 for CFe number, 6 for cNF and 1 for the check digit. Numeric slices
 * that fail to parse become 0. A key shorter than this layout makes Substring throw.
 */
using ACBr.Net.DFe.Core.Common;
using ACBr.Net.Sat;
using System;

namespace MeuVirtualMonitor.Infrastructure.Sat
{
    public static class CFeChCancExtensions
    {
        #region [ Methods ]
        public static CFeCancIde GetCFeCancIde(this string chCanc)
        {
            if (chCanc.StartsWith("CFe"))
                chCanc = chCanc.Substring(3);
            int.TryParse(chCanc.Substring(0, 2), out int ufLocal);
            chCanc = chCanc.Substring(2);
            int.TryParse(chCanc.Substring(0, 4), out int anoMesEmissao);
            chCanc = chCanc.Substring(4);
            var CNPJ = chCanc.Substring(0, 14);
            chCanc = chCanc.Substring(14);
            int.TryParse(chCanc.Substring(0, 2), out int modelo);
            chCanc = chCanc.Substring(2);
            int.TryParse(chCanc.Substring(0, 9), out int nSerieSAT);
            chCanc = chCanc.Substring(9);
            int.TryParse(chCanc.Substring(0, 6), out int nCFe);
            chCanc = chCanc.Substring(6);
            int.TryParse(chCanc.Substring(0, 6), out int cNF);
            chCanc = chCanc.Substring(6);
            int.TryParse(chCanc.Substring(0, 1), out int cDV);
            chCanc = chCanc.Substring(1);
            Enum.TryParse(ufLocal.ToString(), out DFeCodUF ufChave);
            // The year-month slice supplies the date. For example, 2403 yields year 2024 and month
            // 3.
            int.TryParse("20" + anoMesEmissao.ToString().Substring(0, 2), out int anoEmissao);
            int.TryParse(anoMesEmissao.ToString().Substring(2, 2), out int mesEmissao);
            var now = DateTime.Now;
            // The key carries no day, so today's day is used, clamped to the length of the month.
            // On the 31st, a key for February 2024 gives day 29. The time of day is always the
            // current one.
            var diaEmissao = Math.Min(now.Day, DateTime.DaysInMonth(anoEmissao, mesEmissao));
            var dhEmissao = new DateTime(anoEmissao, mesEmissao, diaEmissao, now.Hour, now.Minute, now.Second, now.Millisecond);
            var dataEmissao = new DateTime(anoEmissao, mesEmissao, diaEmissao);

            return new CFeCancIde()
            {
                UF = ufChave,
                CNPJ = CNPJ,
                Modelo = modelo,
                NSerieSAT = nSerieSAT,
                CNf = cNF,
                CDv = cDV,
                NCFe = nCFe,
                DEmi = dataEmissao,
                HEmi = dhEmissao,
                DhEmissao = dhEmissao
            };
        }
        #endregion [ Methods ]
    }
}
