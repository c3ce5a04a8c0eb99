/*
 * One diagnostic run: the customer, computer, host name and generation time, plus the sections in
 * the order they were added.
 */
using System;
using System.Collections.Generic;

namespace mDiag.Core.Models {
    public class DiagnosticReport {
        public string Customer { get; set; }
        public string Computer { get; set; }
        public string Hostname { get; set; }
        public DateTime GeneratedAt { get; set; }
        public List<ReportSection> Sections { get; } = new List<ReportSection>();
    }
}
