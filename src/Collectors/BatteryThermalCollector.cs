/*
 * Builds one report section from two independent WMI sources: battery data from Win32_Battery and
 * thermal-zone readings from the root\wmi namespace. Each source has its own try block that
 * swallows any exception, so a failure in one still lets the other contribute. The shared any flag
 * records whether either source produced a field.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class BatteryThermalCollector : ICollector {
        public string Name => "Baterie a teploty";
        public ReportSection Collect() {
            var s = new ReportSection("Baterie a teplotní čidla");
            bool any = false;
            try {
                foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_Battery")) {
                    s.Fields.Add(new Field("Název", Wmi.S(o, "Name")));
                    s.Fields.Add(new Field("Nabití (%)", Wmi.S(o, "EstimatedChargeRemaining")));
                    s.Fields.Add(new Field("Stav", Wmi.S(o, "BatteryStatus")));
                    any = true;
                }
            } catch { }
            try {
                foreach (ManagementObject o in Wmi.Query(@"root\wmi", "SELECT * FROM MSAcpi_ThermalZoneTemperature")) {
                    string raw = Wmi.S(o, "CurrentTemperature");
                    // Readings that do not parse as integers are skipped and do not set any.
                    long r; if (long.TryParse(raw, out r)) {
                        // The raw value is in tenths of a kelvin, so 3012 gives 301.2 − 273.15 ≈
                        // 28.05 °C, formatted to one decimal.
                        double c = r / 10.0 - 273.15;
                        s.Fields.Add(new Field("Teplota (°C)", c.ToString("F1")));
                        any = true;
                    }
                }
            } catch { }
            // The error is set only when neither source added a field, so partial data leaves it
            // unset.
            if (!any) { s.Error = "Baterie ani teplotní čidla nejsou dostupná"; }
            return s;
        }
    }
}
