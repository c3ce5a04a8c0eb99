/*
 * Fills a RAM section with the total from Win32_ComputerSystem and the free amount from
 * Win32_OperatingSystem, then adds a per-module table from Win32_PhysicalMemory. Each query
 * contributes one field or row per instance it returns.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class MemoryCollector : ICollector {
        public string Name => "Paměť";
        public ReportSection Collect() {
            var s = new ReportSection("Paměť (RAM)");
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_ComputerSystem")) {
                s.Fields.Add(new Field("Celkem RAM", Wmi.Gb(Wmi.L(o, "TotalPhysicalMemory"))));
            }
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_OperatingSystem")) {
                long free = Wmi.L(o, "FreePhysicalMemory");
                // FreePhysicalMemory is in kilobytes while the other sizes are in bytes, so it is
                // multiplied by 1024 before Wmi.Gb; for example, 8388608 KB becomes 8589934592
                // bytes.
                s.Fields.Add(new Field("Volná RAM", Wmi.Gb(free * 1024L)));
            }
            var t = new Table("Moduly");
            t.Headers.AddRange(new[] { "Slot", "Kapacita", "Rychlost", "Výrobce", "P/N" });
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_PhysicalMemory")) {
                t.Rows.Add(new[] {
                    Wmi.S(o, "DeviceLocator"),
                    Wmi.Gb(Wmi.L(o, "Capacity")),
                    Wmi.S(o, "Speed"),
                    Wmi.S(o, "Manufacturer"),
                    Wmi.S(o, "PartNumber")
                });
            }
            s.Tables.Add(t);
            return s;
        }
    }
}
