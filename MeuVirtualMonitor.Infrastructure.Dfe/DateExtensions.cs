/*
 * Parses a timestamp in yyyy-MM-ddTHH:mm:sszzz form using invariant culture. Any other shape, or
 * null, makes ParseExact throw.
 */
using System;
using System.Globalization;

namespace MeuVirtualMonitor.Infrastructure.Dfe
{
    public static class DateExtensions
    {
        public static DateTime ParseToDateTimeWithTimeZone(this string str) => DateTime.ParseExact(str, "yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
    }
}
