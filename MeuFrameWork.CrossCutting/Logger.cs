/*
 * Writes log entries to a daily XML file, an in-memory store and the console, with each output
 * switched on in app settings. The static constructor reads the settings once into _tipos, which
 * holds both the enabled levels (Debug, Erro, Info) and the enabled outputs (ArqLog, MemLog,
 * ConLog). Debug, Erro and Info fill in the caller's method, file and line, then hand off to Log.
 * Log drops the entry when its level is off and otherwise feeds every enabled output. File appends
 * go through FileLock, and a new file name or folder takes effect on the next write.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace MeuFrameWork.CrossCutting
{
    public class Logger
    {
        /// <summary>
        /// Shared by every thread that appends to the log file.
        /// </summary>
        private static readonly Object FileLock = new Object();
        /// <summary>
        /// Filled only by SetarConfig; an enum value present here means that level or output is
        /// enabled.
        /// </summary>
        private static List<LoggerTipo> _tipos = new List<LoggerTipo>();
        private static string _arquivo;
        private static string _pasta;
        /// <summary>
        /// Text written once at the top of each newly created file; when it is empty, no header is
        /// written.
        /// </summary>
        public static string Cabecalho;

        public static string Arquivo
        {
            // Recomputed on each access from the current date, so entries go to a new file each
            // day, named like logging.yyyy-MM-dd.xml when no name is set.
            get { return (_arquivo ?? "logging") + String.Format(".{0:yyyy-MM-dd}.xml", DateTime.Now); }
        }
        public static string Pasta
        {
            // Without SetPasta, falls back to a "Log" subfolder resolved by CaminhoPadrao.
            get { return _pasta ?? CaminhoPadrao.GetPathSubPasta("Log"); }
        }
        public static string Caminho
        {
            get { return Path.Combine(Pasta, Arquivo); }
        }

        static Logger()
        {
            SetarConfig();
        }

        public static void SetArquivo(string arquivo) { _arquivo = arquivo; }
        public static void SetPasta(string pasta) { _pasta = pasta; }

        /// <summary>
        /// Pass the exception by name, as ex: e, because a positional argument after mensagem would
        /// bind to the caller-info parameters first.
        /// </summary>
        public static void Debug(string mensagem, [CallerMemberName]string metodo = "", [CallerFilePath]string filePath = "", [CallerLineNumber]int line = 0, Exception ex = null)
        {
            // The file path and line are joined into gerador, which only the XML file output
            // records.
            Log(LoggerTipo.Debug, mensagem, metodo, filePath + ":" + line, ex);
        }
        public static void Erro(string mensagem, [CallerMemberName]string metodo = "", [CallerFilePath]string filePath = "", [CallerLineNumber]int line = 0, Exception ex = null)
        {
            Log(LoggerTipo.Erro, mensagem, metodo, filePath + ":" + line, ex);
        }
        public static void Info(string mensagem, [CallerMemberName]string metodo = "", [CallerFilePath]string filePath = "", [CallerLineNumber]int line = 0, Exception ex = null)
        {
            Log(LoggerTipo.Info, mensagem, metodo, filePath + ":" + line, ex);
        }
        public static void Log(LoggerTipo tipo, String mensagem, [CallerMemberName]string metodo = "", string gerador = null, Exception ex = null)
        {
            // The level must be enabled before any output is tried; the output checks below are
            // independent, so one entry can reach all three.
            if (!_tipos.Contains(tipo)) return;
            // All outputs share one timestamp, so their copies of the entry match.
            var data = DateTime.Now;
            if (_tipos.Contains(LoggerTipo.ArqLog)) LogArq(tipo, data, mensagem, metodo, gerador, ex);
            if (_tipos.Contains(LoggerTipo.MemLog)) LogMem(tipo, data, mensagem, metodo, gerador, ex);
            if (_tipos.Contains(LoggerTipo.ConLog)) LogCon(tipo, data, mensagem, metodo, gerador, ex);
        }

        private static void CriarArq()
        {
            // Only a file that is missing for the current day gets its folder created and its
            // header written.
            if (File.Exists(Caminho)) return;
            Directory.CreateDirectory(Pasta);
            if (Cabecalho.NotEmpty())
                File.AppendAllText(Caminho, Cabecalho);
        }
        private static void LogArq(LoggerTipo tipo, DateTime data, String mensagem, string metodo = "", string gerador = null, Exception ex = null)
        {
            // The exception is recorded only as the text from GetMensagemInnerException.
            var exMensagem = ex != null ? ex.GetMensagemInnerException() : null;
            var xmlDestino =
"<log>\r\n<data>"+data.ToString()+
"</data>\r\n<tipo>"+tipo.ToString()+
"</tipo>\r\n<metodo>"+metodo+
"</metodo>\r\n<mensagem>"+System.Security.SecurityElement.Escape(mensagem)+
"</mensagem>\r\n<gerador>"+gerador+
"</gerador>\r\n<exception>"+System.Security.SecurityElement.Escape(exMensagem)+
"</exception>\r\n</log>\r\n\r\n";
            // Any failure creating or appending to the file is swallowed and sent to debug output,
            // so logging never throws to the caller.
            try
            {
                lock (FileLock) { CriarArq(); File.AppendAllText(Caminho, xmlDestino); }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e);
            }
        }
        private static void LogMem(LoggerTipo tipo, DateTime data, String mensagem, string metodo = "", string gerador = null, Exception ex = null)
        {
            // The memory and console outputs keep only date, level, method and message; gerador
            // and the exception are left out.
            var s = "["+data.ToString()+"]"
                    +"\r\nTipo: "+tipo.ToString()
                    +" / Metodo: "+metodo
                    +" / Mensagem: "+mensagem
                    +"\r\n";
            LoggerMem.AddMensagem(s);
        }
        private static void LogCon(LoggerTipo tipo, DateTime data, String mensagem, string metodo = "", string gerador = null, Exception ex = null)
        {
            var s = "["+data.ToString()+"]"
                    +"\r\nTipo: "+tipo.ToString()
                    +" / Metodo: "+metodo
                    +" / Mensagem: "+mensagem
                    +"\r\n";
            Console.WriteLine(s);
        }
        private static string LerConfig(string name, string def = null)
        {
            return ConfigurationManager.AppSettings[name] ?? def;
        }
        private static void SetarConfig()
        {
            // Clearing first lets the list be rebuilt from the settings alone.
            _tipos.Clear();
            foreach (LoggerTipo tipo in Enum.GetValues(typeof(LoggerTipo)))
            {
                // Each enum value names its own setting through GetConfig, and GetValueDef
                // supplies the value when the setting is absent; BooleanUtil.IsTrue decides
                // whether that value turns it on.
                var valor = GetValueConfig(tipo);
                if (BooleanUtil.IsTrue(valor)) _tipos.Add(tipo);
            }
        }
        private static string GetValueConfig(LoggerTipo tipo)
        {
            var config = tipo.GetConfig();
            var def = tipo.GetValueDef();
            return LerConfig(config, def);
        }
    }
}
