/*
 * Date and time kinds, each listing its accepted .NET custom format patterns through a
 * DataHoraFormat attribute.
 */
namespace MeuFrameWork.CrossCutting
{
    public enum DataHoraTipo
    {
        [DataHoraFormat("d", "dd", "ddMM", "ddMMyy", "ddMMyyyy", "dd/MM", "dd/MM/yy", "dd/MM/yyyy", "yyyyMMdd")]
        Data,

        [DataHoraFormat("ddMMyyHHmmss", "ddMMyyyyHHmmss", "dd/MM/yy HH:mm:ss", "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm", "ddMMyy HHmmss")]
        DataHora,

        /// <summary>
        /// Year-first patterns, including the ISO 8601 style "yyyy-MM-ddTHH:mm:ss"; DataHora holds
        /// the day-first equivalents.
        /// </summary>
        [DataHoraFormat("yyMMddHHmmss", "yyyyMMddHHmmss", "yy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyMMdd HHmmss", "yyyy-MM-ddTHH:mm:ss")]
        DataHoraInv,

        [DataHoraFormat("MM", "MMyy", "MMyyyy", "MM/yy", "MM/yyyy")]
        DataRef,

        [DataHoraFormat("yy", "yyyy")]
        DataAno,

        [DataHoraFormat("HHmm", "HHmmss", "HH:mm", "HH:mm:ss")]
        Hora,

        [DataHoraFormat("dd/MM/yyyy")]
        DDMMYYYYComBarras
    }
}
