/*
 * Runs each collector in sequence and raises Progress with the collector's name before it starts.
 * The resulting sections go, in collector order, into one report stamped with the given customer,
 * computer, hostname and time.
 */
using System;
using System.Collections.Generic;
using mDiag.Core.Models;

namespace mDiag.Core {
    public class DiagnosticEngine {
        private readonly IEnumerable<ICollector> _collectors;
        public event Action<string> Progress;
        public DiagnosticEngine(IEnumerable<ICollector> collectors) { _collectors = collectors; }

        public DiagnosticReport Run(string customer, string computer, string hostname, DateTime when) {
            var r = new DiagnosticReport {
                Customer = customer, Computer = computer, Hostname = hostname, GeneratedAt = when
            };
            foreach (var c in _collectors) {
                if (Progress != null) Progress(c.Name);
                ReportSection sec;
                // A null section becomes an empty one named after the collector, and an exception
                // becomes a section holding its message, so one failing collector does not stop
                // the rest.
                try { sec = c.Collect() ?? new ReportSection(c.Name); }
                catch (Exception ex) { sec = new ReportSection(c.Name) { Error = ex.Message }; }
                r.Sections.Add(sec);
            }
            return r;
        }
    }
}
