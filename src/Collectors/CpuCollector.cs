/*
 * Adds one block of processor fields for each Win32_Processor instance, so a multi-socket machine
 * repeats the same labels in one section. Values are copied as strings through Wmi.S without
 * conversion, and a WMI failure propagates to the caller.
 */
using System.Management;
using mDiag.Core.Models;

namespace mDiag.Core.Collectors {
    public class CpuCollector : ICollector {
        public string Name => "Procesor";
        public ReportSection Collect() {
            var s = new ReportSection("Procesor");
            foreach (ManagementObject o in Wmi.Query("SELECT * FROM Win32_Processor")) {
                s.Fields.Add(new Field("Model", Wmi.S(o, "Name")));
                s.Fields.Add(new Field("Jádra", Wmi.S(o, "NumberOfCores")));
                s.Fields.Add(new Field("Vlákna", Wmi.S(o, "NumberOfLogicalProcessors")));
                s.Fields.Add(new Field("Takt (MHz)", Wmi.S(o, "MaxClockSpeed")));
                s.Fields.Add(new Field("L2 (KB)", Wmi.S(o, "L2CacheSize")));
                s.Fields.Add(new Field("L3 (KB)", Wmi.S(o, "L3CacheSize")));
                s.Fields.Add(new Field("Zatížení (%)", Wmi.S(o, "LoadPercentage")));
            }
            return s;
        }
    }
}
