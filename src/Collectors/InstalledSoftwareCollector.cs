/*
 * Reads uninstall entries from the native and WOW6432Node registry keys through PowerShell and
 * keeps those with a DisplayName. Each entry becomes a Name|Version|Publisher line, which is
 * parsed into a table.
 */
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class InstalledSoftwareCollector : ICollector {
        public string Name => "Instalovaný software";
        public ReportSection Collect() {
            var s = new ReportSection("Instalovaný software");
            // Listing both keys covers 64-bit and 32-bit registrations, and a product registered
            // in both appears twice because nothing removes duplicates.
            string script = "$paths = @('HKLM:\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\*','HKLM:\\SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\*');" +
                "Get-ItemProperty $paths -ErrorAction SilentlyContinue " +
                "|Where-Object { $_.DisplayName } " +
                "|ForEach-Object { ('{0}|{1}|{2}' -f $_.DisplayName,$_.DisplayVersion,$_.Publisher) }";
            string raw = Proc.PowerShell(script, 30000);
            var t = new Table("Nainstalované programy");
            t.Headers.AddRange(new[] { "Název", "Verze", "Vydavatel" });
            foreach (string line in raw.Split('\n')) {
                string l = line.TrimEnd('\r');
                if (l.Length == 0) continue;
                string[] p = l.Split('|');
                // A field containing '|' shifts the split and truncates the row, and lines with
                // fewer than three parts are skipped.
                if (p.Length < 3) continue;
                t.Rows.Add(new[] { p[0], p[1], p[2] });
            }
            s.Tables.Add(t);
            return s;
        }
    }
}
