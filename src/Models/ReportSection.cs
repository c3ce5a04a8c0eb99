/*
 * One titled part of a report holding fields and tables; Error holds a failure message, such as an
 * exception's message set by the engine.
 */
using System.Collections.Generic;

namespace mDiag.Core.Models {
    public class ReportSection {
        public ReportSection(string title) { Title = title; }
        public string Title { get; }
        public List<Field> Fields { get; } = new List<Field>();
        public List<Table> Tables { get; } = new List<Table>();
        public string Error { get; set; }
    }
}
