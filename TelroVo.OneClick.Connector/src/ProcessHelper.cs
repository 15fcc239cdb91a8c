/*
 * Opens a URL in the default browser. It first tries Process.Start on the URL, and if that throws
 * it falls back to a per-platform launcher; on any other platform the original exception is
 * rethrown.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TelroVo.OneClick.Connector
{
    internal static class ProcessHelper
    {
        public static Process OpenBrowser(string url)
        {
            try
            {
                return Process.Start(url);
            }
            catch
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    // Escaping & as ^& stops cmd from treating the ampersands between query
                    // parameters as command separators.
                    url = url.Replace("&", "^&");
                    return Process.Start(new ProcessStartInfo("cmd", $"/c start {url}") { CreateNoWindow = true });
                }
                // The URL is quoted: its spaces would split it into several arguments.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    return Process.Start("xdg-open", "\"" + url + "\"");
                }
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return Process.Start("open", "\"" + url + "\"");
                }
                else
                {
                    throw;
                }
            }
        }
    }
}
