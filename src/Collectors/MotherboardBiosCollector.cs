/*
 * Adds board fields from Win32_BaseBoard, then BIOS fields from Win32_BIOS, all as raw strings in
 * one section. No error is set if either query returns nothing.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class MotherboardBiosCollector : ICollector {
        public string Name => "Deska a BIOS";
        public ReportSection Collect() {
            var s = new ReportSection("Základní deska a BIOS");
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_BaseBoard")) {
                s.Fields.Add(new Field("Výrobce desky", Wmi.S(o, "Manufacturer")));
                s.Fields.Add(new Field("Model", Wmi.S(o, "Product")));
                s.Fields.Add(new Field("S/N", Wmi.S(o, "SerialNumber")));
            }
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_BIOS")) {
                s.Fields.Add(new Field("BIOS verze", Wmi.S(o, "SMBIOSBIOSVersion")));
                // ReleaseDate is passed through unformatted, so it shows WMI's datetime string
                // exactly as returned.
                s.Fields.Add(new Field("BIOS datum", Wmi.S(o, "ReleaseDate")));
            }
            return s;
        }
    }
}
