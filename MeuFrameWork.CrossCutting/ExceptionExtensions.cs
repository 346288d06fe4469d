/*
 * Joins the messages of an exception and its inner exceptions, outermost first, one per line, each
 * optionally followed by its stack trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeuFrameWork.CrossCutting
{
    public static class ExceptionExtensions
    {
        public static string GetMensagemInnerException(this Exception ex, bool isOnlyFirst = false, bool isOnlyLast = false, bool isStackTrace = true)
        {
            var exceptionList = new List<string>();
            for (var e = ex; e != null; e = e.InnerException)
            {
                // An exception that was never thrown has a null stack trace, which leaves the
                // Trace marker with nothing after it.
                var trace = isStackTrace ? " / Trace : " + e.StackTrace : string.Empty;
                exceptionList.Add(e.Message + trace);
            }

            // When both flags are set, isOnlyFirst wins and keeps the outermost message;
            // isOnlyLast alone keeps the innermost one.
            if ((isOnlyFirst | isOnlyLast) && exceptionList.Count > 0)
                exceptionList = new List<string>
                {
                    isOnlyFirst
                        ? exceptionList.FirstOrDefault()
                        : isOnlyLast
                            ? exceptionList.LastOrDefault()
                            : null
                };

            return string.Join("\n", exceptionList);
        }
    }
}
