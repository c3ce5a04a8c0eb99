/*
 * Lists signed Plug and Play drivers as rows of a single table, in the order the query returns
 * them.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class DriversCollector : ICollector {
        public string Name => "Ovladače";
        public ReportSection Collect() {
            var s = new ReportSection("Ovladače zařízení");
            var t = new Table("Podepsané ovladače (max 200)");
            t.Headers.AddRange(new[] { "Zařízení", "Verze", "Datum", "Výrobce" });
            int n = 0;
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_PnPSignedDriver")) {
                // The counter caps the table at 200 rows, and the loop breaks before the 201st row
                // is read.
                if (n >= 200) break;
                t.Rows.Add(new[] { Wmi.S(o, "DeviceName"), Wmi.S(o, "DriverVersion"), Wmi.S(o, "DriverDate"), Wmi.S(o, "Manufacturer") });
                n++;
            }
            s.Tables.Add(t);
            return s;
        }
    }
}
