/*
 * Sets the process-wide state that the collectors read: the invariant culture, WINHOST, PATH with
 * the stubs folder first, and the public IP URL. Answer serves one canned HTTP reply, and
 * EmptyHost makes a new empty folder. Tests run one at a time because this state is shared.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace mDiag.Core.Tests {
    // Points the collectors at the stand-ins in stubs/: the sample host, powershell.exe first on PATH, and no public IP service.
    static class Host {
        static readonly string Stubs = FindStubs();
        /// <summary>
        /// Captured once, so repeated Use calls prepend the stubs folder to the original PATH
        /// rather than stacking it.
        /// </summary>
        static readonly string Path0 = Environment.GetEnvironmentVariable("PATH");

        public static void Use(string winhost = null) {
            // Invariant culture keeps decimal points in collector output, such as 40.1,
            // independent of the machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Environment.SetEnvironmentVariable("WINHOST", winhost ?? Path.Combine(Stubs, "host"));
            Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + Path0);
            // Nothing listens at that URL, so the public IP query fails and yields null.
            Environment.SetEnvironmentVariable("MDIAG_PUBLIC_IP_URL", Answer(null));
        }

        // A one-request HTTP listener on loopback answering body; with body null, a port where nothing listens.
        public static string Answer(string body) {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            if (body == null) { l.Stop(); return url; }
            Task.Run(() => {
                using (var c = l.AcceptTcpClient()) {
                    var s = c.GetStream();
                    var request = new StreamReader(s);
                    // Read and discard the request headers up to the blank line before replying.
                    while (!string.IsNullOrEmpty(request.ReadLine())) { }
                    byte[] r = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                    s.Write(r, 0, r.Length);
                }
                l.Stop();
            });
            return url;
        }

        public static string EmptyHost() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// Walks up from the test output folder to the first ancestor that contains stubs.
        /// </summary>
        static string FindStubs() {
            var d = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "stubs"))) d = d.Parent;
            return Path.Combine(d.FullName, "stubs");
        }
    }
}
