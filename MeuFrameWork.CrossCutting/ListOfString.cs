/*
 * A string list that renders as one text: ToValue joins the items with the separator and wraps
 * them in the initializer and finalizer, e.g. "," "(" ")" with a and b gives "(a,b)". An empty
 * list gives null.
 */
using System.Collections.Generic;
using System.Linq;

namespace MeuFrameWork.CrossCutting {
    public class ListOfString : List<string>
    {
        private string _separator;
        private string _initializer;
        private string _finalizer;

        public ListOfString(string separator = null, string initializer = null, string finalizer = null)
        {
            _separator = separator ?? " ";
            _initializer = initializer ?? string.Empty;
            _finalizer = finalizer ?? string.Empty;
        }

        public void AddValue(params string[] values)
        {
            // Joins the parts of one entry with a space, whatever _separator is.
            Add(string.Join(" ", values));
        }

        public string ToValue()
        {
            return this.Any() ? _initializer + string.Join(_separator, this) + _finalizer : null;
        }
    }
}
