/*
 * Fetches the public address as text from an HTTP service, waiting at most timeoutMs; any failure,
 * or a body that is not an IP address, gives null.
 */
using System;
using System.Net;
using System.Net.Http;

namespace mDiag.Core.Net {
    public static class PublicIp {
        /// <summary>
        /// Read on every call, so tests can redirect it.
        /// </summary>
        private static string Url => Environment.GetEnvironmentVariable("MDIAG_PUBLIC_IP_URL") ?? "https://api.ipify.org";

        public static string Query(int timeoutMs) {
            try {
                using (var http = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeoutMs) }) {
                    string ip = http.GetStringAsync(Url).GetAwaiter().GetResult().Trim();
                    IPAddress a;
                    return IPAddress.TryParse(ip, out a) ? ip : null;
                }
            } catch { return null; }
        }
    }
}
