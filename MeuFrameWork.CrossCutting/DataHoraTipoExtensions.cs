/*
 * Reads the format strings attached to a DataHoraTipo value and measures single components of the
 * gap between two dates.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public static class DataHoraTipoExtensions
    {
        public static string[] GetFormats(this DataHoraTipo tipo) => tipo.GetAttributeEnum<DataHoraFormatAttribute>().Value;

        /// <summary>
        /// Each Between method returns one component of the difference, not the total: a gap of 26
        /// hours gives 2 hours.
        /// </summary>
        public static int BetweenHours(this DateTime dataFin, DateTime dataIni) => (dataFin - dataIni).Hours;

        public static int BetweenMinutes(this DateTime dataFin, DateTime dataIni) => (dataFin - dataIni).Minutes;

        public static int BetweenSeconds(this DateTime dataFin, DateTime dataIni) => (dataFin - dataIni).Seconds;

        public static int BetweenMilliseconds(this DateTime dataFin, DateTime dataIni) => (dataFin - dataIni).Milliseconds;
    }
}
