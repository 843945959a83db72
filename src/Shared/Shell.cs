using System;
using System.Diagnostics;

namespace Lorvator.Shared
{
    /// <summary>
    /// Opens a file or folder with the application the desktop gives it.
    /// </summary>
    public static class Shell
    {
        public static void Open(string path)
        {
            // Mono (6.6 and later) no longer hands a document or folder on to xdg-open itself.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
            else
                Process.Start(path);
        }
    }
}
