/*
 * Runs a PowerShell script that fetches critical and error events from the System and Application
 * logs for the last seven days. The script prints each event as one pipe-delimited line, and that
 * text is parsed into a table.
 */
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class EventLogErrorsCollector : ICollector {
        public string Name => "Chyby (event log)";
        public ReportSection Collect() {
            var s = new ReportSection("Chyby v event logu (posledních 7 dní)");
            // Runs of whitespace in the message, including newlines, collapse to single spaces so
            // each event stays on one line; at most 100 events are emitted.
            string script = "$start=(Get-Date).AddDays(-7);" +
                "Get-WinEvent -FilterHashtable @{LogName='System','Application';Level=1,2;StartTime=$start} -ErrorAction SilentlyContinue " +
                "|Select-Object -First 100 " +
                "|ForEach-Object { ('{0}|{1}|{2}|{3}|{4}|{5}' -f $_.TimeCreated,$_.LogName,$_.Id,$_.LevelDisplayName,$_.ProviderName,(($_.Message -replace '\\s+',' '))) }";
            // An empty string, as returned after a timeout, yields an empty table with no error.
            string raw = Proc.PowerShell(script, 30000);
            var t = new Table("Kritické a chybové události");
            t.Headers.AddRange(new[] { "Čas", "Log", "ID", "Úroveň", "Zdroj", "Zpráva" });
            foreach (string line in raw.Split('\n')) {
                string l = line.TrimEnd('\r');
                if (l.Length == 0) continue;
                string[] p = l.Split('|');
                // The message is the last field, so a pipe inside it creates extra parts and p[5]
                // keeps only the text before it; lines with fewer than six parts are dropped.
                if (p.Length < 6) continue;
                string msg = p[5]; if (msg.Length > 300) msg = msg.Substring(0, 300) + "…";
                t.Rows.Add(new[] { p[0], p[1], p[2], p[3], p[4], msg });
            }
            s.Tables.Add(t);
            return s;
        }
    }
}
