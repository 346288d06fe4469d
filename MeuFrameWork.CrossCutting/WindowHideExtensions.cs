/*
 * Calls the user32 ShowWindow function on the current process's main window; Hide passes
 * SW_SHOWMINIMIZED, which minimizes that window. When the process has no main window, the handle
 * is zero.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MeuFrameWork.CrossCutting {
    public class WindowHideExtensions {
        public const int SW_HIDE = 0;
        public const int SW_SHOWMINIMIZED = 2;

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(System.IntPtr hWnd, int nCmdShow);

        public static void Hide()
        {
            var window = Process.GetCurrentProcess().MainWindowHandle;
            ShowWindow(window, SW_SHOWMINIMIZED);
        }
    }
}
