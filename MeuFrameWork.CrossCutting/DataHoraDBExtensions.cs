/*
 * Renders a DateTime as a date literal for an SQL statement, with the dialect chosen by the tipo
 * string.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public static class DataHoraDBExtensions
    {
        public static string GetDataHoraDB(this DateTime dataHora, string tipo = null)
        {
            var dataTipo = tipo.ToDatabaseTipo();
            string format;
            string valor;
            switch (dataTipo)
            {
                // The SQLite format wraps the date in quotes, so the result is already a quoted
                // text literal. Every other tipo, including null, gets a to_date call.
                case DatabaseTipo.SqLite:
                    format = "'{0}'";
                    valor = "yyyy-MM-dd HH:mm:ss";
                    break;
                default:
                    format = "to_date('{0}', 'YYYY/MM/DD HH24:MI:SS')";
                    valor = "yyyy/MM/dd HH:mm:ss";
                    break;
            }

            return string.Format(format, dataHora.ToString(valor));
        }
    }
}
