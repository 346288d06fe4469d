/*
 * Starts an external program with optional arguments, elevation, hidden window and waiting, and
 * returns the result of Process.Start.
 */
using System;
using System.Diagnostics;

namespace MeuFrameWork.CrossCutting {
    public static class ExecuteProcessExtensions
    {
        public static bool Execute(string fileName, string[] arguments = null, bool isHidden = false, bool isRunAs = false, bool isWaitExit = false)
        {
            Process process = new Process();
            process.StartInfo.FileName = fileName;
            // Arguments are joined with single spaces and not quoted, so an argument that contains
            // spaces reaches the program as several.
            ClasseUtil.That(arguments.NotNull(), () => process.StartInfo.Arguments = string.Join(" ", arguments));
            // The runas verb is set only when the OS major version is 6 or later.
            ClasseUtil.That(isRunAs && Environment.OSVersion.Version.Major >= 6, () => process.StartInfo.Verb = "runas");
            ClasseUtil.That(isHidden, () => process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden);

            var result = process.Start();
            ClasseUtil.That(isWaitExit, () => process.WaitForExit());
            process.Dispose();

            return result;
        }
    }
}
