/*
 * Sorts an IP address string into a Kind by testing its leading bytes, IPv6 and IPv4 separately,
 * with the first matching range winning; Label gives each kind a Czech description.
 */
using System.Net;
using System.Net.Sockets;

namespace mDiag.Core.Net {
    public static class NetClassify {
        public enum Kind { Public, Private, Cgnat, Loopback, LinkLocal, Invalid }

        public static Kind Classify(string ip) {
            IPAddress a;
            // Null, unparseable text and anything else that is not an address give Invalid;
            // surrounding whitespace is trimmed first.
            if (ip == null || !IPAddress.TryParse(ip.Trim(), out a)) return Kind.Invalid;
            byte[] b = a.GetAddressBytes();
            if (a.AddressFamily == AddressFamily.InterNetworkV6) {
                if (IPAddress.IsLoopback(a)) return Kind.Loopback;
                // fe80::/10 link-local.
                if (b[0] == 0xfe && (b[1] & 0xc0) == 0x80) return Kind.LinkLocal;
                if ((b[0] & 0xfe) == 0xfc) return Kind.Private;
                return Kind.Public;
            }
            if (b[0] == 10 || (b[0] == 172 && (b[1] & 0xf0) == 16) || (b[0] == 192 && b[1] == 168)) return Kind.Private;
            if (b[0] == 100 && (b[1] & 0xc0) == 64) return Kind.Cgnat;
            if (b[0] == 127) return Kind.Loopback;
            if (b[0] == 169 && b[1] == 254) return Kind.LinkLocal;
            return Kind.Public;
        }

        public static string Label(string ip) {
            switch (Classify(ip)) {
                case Kind.Public: return "veřejná";
                case Kind.Private: return "soukromá (za NAT)";
                case Kind.Cgnat: return "CGNAT (sdílená adresa poskytovatele)";
                case Kind.Loopback: return "loopback (tento počítač)";
                case Kind.LinkLocal: return "link-local (bez DHCP)";
                default: return "neplatná adresa";
            }
        }
    }
}
