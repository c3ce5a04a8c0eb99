/*
 * Command-line runner that collects a diagnostic report for the customer and computer given as its
 * two arguments and prints it as plain text. It builds a DiagnosticEngine over twelve collectors
 * and runs it once. It then prints the subject line and file stem from Naming, followed by every
 * section with its error, fields and tables.
 */
using System;
using mDiag.Core;
using mDiag.Core.Collectors;
using mDiag.Core.Models;

if (args.Length < 2) { Console.Error.WriteLine("usage: example <customer> <computer>"); return 1; }
var engine = new DiagnosticEngine(new ICollector[] {
    new CpuCollector(), new MemoryCollector(), new GpuCollector(), new MotherboardBiosCollector(),
    new DriversCollector(), new NetworkCollector(), new PeripheralsCollector(), new ServicesCollector(),
    new BatteryThermalCollector(), new EventLogErrorsCollector(), new InstalledSoftwareCollector(), new ReliabilityCollector()
});
// Progress goes to standard error, so standard output holds only the report.
engine.Progress += name => Console.Error.WriteLine("… " + name);
var report = engine.Run(args[0], args[1], Environment.MachineName, DateTime.Now);
Console.WriteLine(Naming.Subject(report.Customer, report.Computer, report.GeneratedAt));
Console.WriteLine(Naming.FileStem(report.Computer, report.GeneratedAt));
foreach (var s in report.Sections) {
    Console.WriteLine();
    Console.WriteLine("== " + s.Title);
    if (s.Error != null) Console.WriteLine("   chyba: " + s.Error);
    foreach (var f in s.Fields) Console.WriteLine((f.Warning ? " ⚠ " : "   ") + f.Label + ": " + f.Value);
    foreach (var t in s.Tables) {
        Console.WriteLine("   [" + t.Title + "] " + string.Join(" | ", t.Headers));
        foreach (var row in t.Rows) Console.WriteLine("     " + string.Join(" | ", row));
    }
}
return 0;
