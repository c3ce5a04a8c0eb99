/*
 * Lists every Win32_Service as a table row with its name, display name, state and start mode.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class ServicesCollector : ICollector {
        public string Name => "Služby";
        public ReportSection Collect() {
            var s = new ReportSection("Systémové služby");
            var t = new Table("Přehled služeb");
            t.Headers.AddRange(new[] { "Název", "Popis", "Stav", "Start" });
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_Service")) {
                string start = Wmi.S(o, "StartMode");
                string state = Wmi.S(o, "State");
                string stateDisplay = state;
                // A service set to start automatically but not running is shown as, for example,
                // "⚠ Stopped"; the comparison is exact and case-sensitive.
                if (start == "Auto" && state != "Running") {
                    stateDisplay = "⚠ " + state;
                }
                t.Rows.Add(new[] { Wmi.S(o, "Name"), Wmi.S(o, "DisplayName"), stateDisplay, start });
            }
            s.Tables.Add(t);
            return s;
        }
    }
}
