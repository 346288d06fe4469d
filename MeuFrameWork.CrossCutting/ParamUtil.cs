/*
 * Turns command-line arguments into name/value pairs: each token that follows a "-name" token is
 * stored under name, and Get returns null for absent names.
 */
using System;
using System.Collections.Generic;

namespace MeuFrameWork.CrossCutting {
    public class ParamUtil {
        private Dictionary<string, string> _values = new Dictionary<string, string>();

        public void Put(string name, string value)
        {
            _values[name] = value;
        }

        public string Get(string name)
        {
            return _values.ContainsKey(name) ? _values[name] : null;
        }
    }

    public class ParamUtilExtensions
    {
        public static ParamUtil Get(string[] argsPar = null)
        {
            ParamUtil param = new ParamUtil();

            string ultimo = string.Empty;
            var args = argsPar ?? Environment.GetCommandLineArgs();

            foreach (var item in args)
            {
                // Checks the previous token, so "-d BASE -u X" gives d=BASE and u=X. A trailing
                // "-flag" is dropped, and a repeated name keeps its last value.
                if (ultimo.StartsWith("-"))
                    param.Put(ultimo.Substring(1), item);

                ultimo = item;
            }

            return param;
        }
    }
}
