/*
 * Assembles a network section from three sources: a public IP lookup, Wi-Fi details parsed from
 * netsh output, and a table of IP-enabled adapters. The first two sources are each wrapped in a
 * try that discards exceptions, so a missing connection or WLAN service only drops their fields.
 * The adapter query is not guarded, so its failure escapes Collect.
 */
using System.Management;
using mDiag.Core.Models;
using mDiag.Core.Net;

namespace mDiag.Core.Collectors {
    public class NetworkCollector : ICollector {
        public string Name => "Síť";
        public ReportSection Collect() {
            var s = new ReportSection("Síť");
            try {
                string ip = PublicIp.Query(4000);
                // A null result is reported as an undetected address rather than as a section
                // error.
                if (ip != null) {
                    // The third Field argument flags the type row whenever the address classifies
                    // as anything other than Public.
                    bool notPublic = NetClassify.Classify(ip) != NetClassify.Kind.Public;
                    s.Fields.Add(new Field("Veřejná IP", ip));
                    s.Fields.Add(new Field("Typ veřejné IP", NetClassify.Label(ip), notPublic));
                } else {
                    s.Fields.Add(new Field("Veřejná IP", "nezjištěna (bez připojení?)"));
                }
            } catch { }
            // Wi-Fi info via netsh
            try {
                // chcp 65001 switches the console code page to UTF-8, so netsh output with
                // non-ASCII SSIDs matches the UTF-8 decoding in Proc.
                string netshOut = Proc.PowerShell("chcp 65001 > $null; netsh wlan show interfaces", 8000);
                string ssid = WifiParse.Ssid(netshOut);
                // An empty SSID is treated as no Wi-Fi connection, and all radio fields are
                // skipped.
                if (ssid.Length > 0) {
                    s.Fields.Add(new Field("Wi-Fi SSID", ssid));
                    AddIf(s, "Síla signálu", WifiParse.Signal(netshOut));
                    AddIf(s, "Typ rádia", WifiParse.RadioType(netshOut));
                    AddIf(s, "Kanál", WifiParse.Channel(netshOut));
                    AddIf(s, "Rychlost příjmu (Mb/s)", WifiParse.ReceiveRate(netshOut));
                    AddIf(s, "Rychlost přenosu (Mb/s)", WifiParse.TransmitRate(netshOut));
                }
            } catch { }
            var t = new Table("Aktivní síťové adaptéry");
            t.Headers.AddRange(new[] { "Adaptér", "MAC", "IP", "Brána", "DNS", "DHCP" });
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled=true")) {
                // Array-valued properties are cast directly instead of read through Wmi.S, so a
                // null array such as a missing gateway becomes an empty cell and multiple values
                // are joined with commas.
                string[] ips = o["IPAddress"] as string[];
                string ipStr = ips == null ? "" : string.Join(", ", ips);
                string[] gw = o["DefaultIPGateway"] as string[];
                string gwStr = gw == null ? "" : string.Join(", ", gw);
                string[] dns = o["DNSServerSearchOrder"] as string[];
                string dnsStr = dns == null ? "" : string.Join(", ", dns);
                t.Rows.Add(new[] { Wmi.S(o, "Description"), Wmi.S(o, "MACAddress"), ipStr, gwStr, dnsStr, Wmi.S(o, "DHCPEnabled") });
            }
            s.Tables.Add(t);
            return s;
        }
        /// <summary>
        /// Adds the field only for non-null, non-empty values, so a missing netsh line leaves no
        /// blank row.
        /// </summary>
        private static void AddIf(ReportSection s, string label, string value) {
            if (!string.IsNullOrEmpty(value)) s.Fields.Add(new Field(label, value));
        }
    }
}
