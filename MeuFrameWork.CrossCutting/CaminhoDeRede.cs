/*
 * Turns a path on a mapped drive into its network (UNC) path through the Windows WNetGetConnection
 * call; any other path comes back unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace MeuFrameWork.CrossCutting
{
    public static class CaminhoDeRede
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

        public static string GetUNCPath(string originalPath)
        {
            StringBuilder sb = new StringBuilder(512);
            int size = sb.Capacity;

            // [DriveLetter]:\
            if (originalPath.Length > 2 && originalPath[1] == ':')
            {
                char c = originalPath[0];
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
                {
                    // Example: with Z: mapped to \\srv\share, "Z:\docs\..\a.txt" resolves to
                    // "Z:\a.txt", its root is stripped to "a.txt" and the result is
                    // "\\srv\share\a.txt". Status 1201 is accepted like 0, so sb is still read; a
                    // local drive falls through.
                    int error = WNetGetConnection(originalPath.Substring(0, 2), sb, ref size);
                    if (error == 0 || error == 1201)
                    {
                        string path = Path.GetFullPath(originalPath).Substring(Path.GetPathRoot(originalPath).Length);
                        return Path.Combine(sb.ToString().TrimEnd(), path);
                    }
                }
            }

            return originalPath;
        }
    }
}
