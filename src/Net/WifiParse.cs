/*
 * Reads single values out of netsh wireless interface output, each getter naming the label it
 * looks for.
 */
namespace mDiag.Core.Net {
    public static class WifiParse {
        public static string Ssid(string netshOutput) => Value(netshOutput, "SSID");
        public static string Signal(string netshOutput) => Value(netshOutput, "Signal");
        public static string RadioType(string netshOutput) => Value(netshOutput, "Radio type");
        public static string Channel(string netshOutput) => Value(netshOutput, "Channel");
        public static string ReceiveRate(string netshOutput) => Value(netshOutput, "Receive rate (Mbps)");
        public static string TransmitRate(string netshOutput) => Value(netshOutput, "Transmit rate (Mbps)");

        // netsh lines are "    Label   : value"; the label must match whole, so "BSSID" is not "SSID".
        private static string Value(string netshOutput, string label) {
            // Null input reads as empty; splitting on newline leaves a carriage return at line
            // ends, which the Trim calls remove.
            foreach (string line in (netshOutput ?? "").Split('\n')) {
                int i = line.IndexOf(':');
                // Only the first colon splits label from value, so a value containing colons, such
                // as a MAC address, stays whole, and the first matching line wins.
                if (i > 0 && line.Substring(0, i).Trim() == label) return line.Substring(i + 1).Trim();
            }
            return "";
        }
    }
}
