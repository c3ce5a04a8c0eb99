/*
 * Builds two tables in one section: printers with their status, and Plug and Play devices that
 * report a non-zero ConfigManagerErrorCode. Both tables are added even when empty, and the codes
 * appear as raw numbers.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class PeripheralsCollector : ICollector {
        public string Name => "Periferie";
        public ReportSection Collect() {
            var s = new ReportSection("Periferie");
            var printers = new Table("Tiskárny");
            printers.Headers.AddRange(new[] { "Název", "Stav" });
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_Printer")) {
                printers.Rows.Add(new[] { Wmi.S(o, "Name"), Wmi.S(o, "PrinterStatus") });
            }
            s.Tables.Add(printers);

            var problem = new Table("Problémová zařízení");
            problem.Headers.AddRange(new[] { "Zařízení", "Kód chyby" });
            // The WHERE filter keeps only devices reporting a problem, so a healthy system gives
            // an empty table.
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode<>0")) {
                problem.Rows.Add(new[] { Wmi.S(o, "Name"), Wmi.S(o, "ConfigManagerErrorCode") });
            }
            s.Tables.Add(problem);
            return s;
        }
    }
}
