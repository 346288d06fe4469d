/*
 * Typed readers over appSettings, where a missing key yields the given default.
 */
using System;

namespace MeuFrameWork.CrossCutting
{
    public class ConfigurationApp : ConfigurationManagerApp
    {
        /// <summary>
        /// Any present value goes through BooleanUtil.IsTrue, so def applies only when the key is
        /// missing.
        /// </summary>
        public static bool GetBool(string key, bool def = false)
        {
            var result = GetString(key);

            return (result == null ? def : BooleanUtil.IsTrue(result));
        }

        /// <summary>
        /// Here, and in GetInt and GetReal, a conversion that yields null also falls back to def.
        /// </summary>
        public static DateTime GetDate(string key, DateTime def = default(DateTime))
        {
            var result = GetString(key)?.ObterDataHora();

            return result ?? def;
        }        

        public static int GetInt(string key, int def = 0)
        {
            var result = GetString(key)?.ObterInteiro();

            return result ?? def;
        }

        public static double GetReal(string key, double def = 0)
        {
            var result = GetString(key)?.ObterDouble();

            return result ?? def;
        }

        public static string GetStr(string key, string def = null)
        {
            var result = GetString(key);

            return result ?? def;
        }
    }
}
