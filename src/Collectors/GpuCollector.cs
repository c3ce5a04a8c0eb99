/*
 * Produces one table row per Win32_VideoController instance. VRAM is formatted by Wmi.Gb from the
 * AdapterRAM integer, and the driver fields and refresh rate are passed through as strings.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class GpuCollector : ICollector {
        public string Name => "Grafika";
        public ReportSection Collect() {
            var s = new ReportSection("Grafická karta (GPU)");
            var t = new Table("Grafické adaptéry");
            t.Headers.AddRange(new[] { "Název", "VRAM", "Ovladač", "Datum ovladače", "Rozlišení", "Hz" });
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_VideoController")) {
                string w = Wmi.S(o, "CurrentHorizontalResolution");
                string h = Wmi.S(o, "CurrentVerticalResolution");
                // The resolution shows as "1920×1080" only when both dimensions are non-empty, and
                // otherwise the cell is blank rather than showing a single number.
                string res = (w.Length > 0 && h.Length > 0) ? w + "×" + h : "";
                t.Rows.Add(new[] {
                    Wmi.S(o, "Name"),
                    Wmi.Gb(Wmi.L(o, "AdapterRAM")),
                    Wmi.S(o, "DriverVersion"),
                    Wmi.S(o, "DriverDate"),
                    res,
                    Wmi.S(o, "CurrentRefreshRate")
                });
            }
            s.Tables.Add(t);
            return s;
        }
    }
}
