/*
 * Checks the public IP fields of the network section against canned HTTP answers. It also checks
 * the address ranges NetClassify sorts into each kind, and that the SSID lookup ignores the BSSID
 * line.
 */
using mDiag.Core.Collectors;
using mDiag.Core.Net;
using Xunit;
using static mDiag.Core.Net.NetClassify.Kind;

namespace mDiag.Core.Tests {
    public class NetTests {
        [Theory]
        [InlineData("100.64.12.7\n", "100.64.12.7", "CGNAT (sdílená adresa poskytovatele)", true)]
        [InlineData("81.2.69.160", "81.2.69.160", "veřejná", false)]
        [InlineData("<html>busy</html>", "nezjištěna (bez připojení?)", null, false)]
        [InlineData(null, "nezjištěna (bez připojení?)", null, false)]
        public void NetworkShowsPublicIpAndItsKind(string answer, string ip, string kind, bool warning) {
            Host.Use();
            // Replaces the unreachable URL set by Use with a listener that answers once with the
            // given body; a null body keeps nothing listening.
            System.Environment.SetEnvironmentVariable("MDIAG_PUBLIC_IP_URL", Host.Answer(answer));
            var f = new NetworkCollector().Collect().Fields;
            // The public IP must be the section's first field; unparseable or missing answers show
            // a Czech placeholder instead.
            Assert.Equal(("Veřejná IP", ip), (f[0].Label, f[0].Value));
            var k = f.Find(x => x.Label == "Typ veřejné IP");
            // A missing kind field compares as (null, false); the CGNAT answer, whose trailing
            // newline is trimmed, is flagged as a warning while the public one is not.
            Assert.Equal((kind, warning), (k?.Value, k?.Warning ?? false));
        }

        /// <summary>
        /// Pairs such as 172.15 and 172.16, or 100.63 and 100.64, sit on either side of a range
        /// boundary.
        /// </summary>
        [Theory]
        [InlineData("10.1.2.3", Private)]
        [InlineData("172.15.255.255", Public)]
        [InlineData("172.16.0.1", Private)]
        [InlineData("172.31.255.255", Private)]
        [InlineData("172.32.0.0", Public)]
        [InlineData("192.168.0.1", Private)]
        [InlineData("100.63.255.255", Public)]
        [InlineData("100.64.0.0", Cgnat)]
        [InlineData("100.127.255.255", Cgnat)]
        [InlineData("100.128.0.0", Public)]
        [InlineData("127.0.0.1", Loopback)]
        [InlineData("169.254.10.20", LinkLocal)]
        [InlineData("::1", Loopback)]
        [InlineData("fe80::1", LinkLocal)]
        [InlineData("fd12:3456::1", Private)]
        [InlineData("2001:db8::1", Public)]
        [InlineData("není adresa", Invalid)]
        public void ClassifiesAddressRanges(string ip, NetClassify.Kind kind) {
            Assert.Equal(kind, NetClassify.Classify(ip));
        }

        [Theory]
        [InlineData("    BSSID                  : 9c:53:22:aa:bb:cc\n    SSID                   : Doma\n", "Doma")]
        [InlineData("    State                  : disconnected\n", "")]
        public void WifiSsidIsItsOwnLineOnly(string netsh, string ssid) {
            Assert.Equal(ssid, WifiParse.Ssid(netsh));
        }
    }
}
