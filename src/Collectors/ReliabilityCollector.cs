/*
 * Fetches up to 50 Win32_ReliabilityRecords through PowerShell as Time|Source|Message lines and
 * parses them into a table. Empty output, which a timeout in Proc.Run also produces, returns early
 * with an error and no table. Output with no usable lines still adds the empty table and sets the
 * same error.
 */
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class ReliabilityCollector : ICollector {
        public string Name => "Spolehlivost / pády";
        public ReportSection Collect() {
            var s = new ReportSection("Spolehlivost a pády systému");
            string script = "Get-CimInstance Win32_ReliabilityRecords -ErrorAction SilentlyContinue " +
                "|Select-Object -First 50 " +
                "|ForEach-Object { ('{0}|{1}|{2}' -f $_.TimeGenerated,$_.SourceName,(($_.Message -replace '\\s+',' '))) }";
            string raw = Proc.PowerShell(script, 30000);
            // The Trim check also catches output that contains only whitespace or newlines.
            if (string.IsNullOrEmpty(raw) || raw.Trim().Length == 0) {
                s.Error = "Žádné spolehlivostní záznamy";
                return s;
            }
            var t = new Table("Spolehlivostní záznamy");
            t.Headers.AddRange(new[] { "Čas", "Zdroj", "Popis" });
            bool any = false;
            foreach (string line in raw.Split('\n')) {
                string l = line.TrimEnd('\r');
                if (l.Length == 0) continue;
                string[] p = l.Split('|');
                // A pipe inside the message cuts it at that pipe, and lines with fewer than three
                // parts are skipped.
                if (p.Length < 3) continue;
                string msg = p[2];
                // Messages longer than 300 characters are cut to 300 and end with an ellipsis.
                if (msg.Length > 300) msg = msg.Substring(0, 300) + "…";
                t.Rows.Add(new[] { p[0], p[1], msg });
                any = true;
            }
            s.Tables.Add(t);
            if (!any) { s.Error = "Žádné spolehlivostní záznamy"; }
            return s;
        }
    }
}
