using System.IO;
using System.Net;
using System.Threading;
using ComponentAce.Compression.ZipForge;

namespace Tests
{
    /// <summary>An update site on this machine for the update-check tests: a folder served over HTTP, and its zip files.</summary>
    static class UpdateSite
    {
        /// <summary>Serves the files under dir at url until the listener is stopped; a missing file answers 404.</summary>
        internal static HttpListener Serve(string dir, string url)
        {
            var l = new HttpListener(); l.Prefixes.Add(url + "/"); l.Start();
            new Thread(() =>
            {
                while (l.IsListening)
                {
                    HttpListenerContext c;
                    try { c = l.GetContext(); } catch { return; }
                    var p = dir + c.Request.Url.AbsolutePath;
                    if (File.Exists(p)) { var b = File.ReadAllBytes(p); c.Response.ContentLength64 = b.Length; c.Response.OutputStream.Write(b, 0, b.Length); }
                    else c.Response.StatusCode = 404;
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return l;
        }

        internal static void Zip(string zip, string dir, string mask)
        {
            File.Delete(zip);
            using (var z = new ZipForge { FileName = zip, BaseDir = dir }) { z.OpenArchive(FileMode.Create); z.AddFiles(mask); }
        }
    }
}
