/*
 * A titled table of string rows; nothing ties a row's length to Headers, and the runner joins both
 * with " | ".
 */
using System.Collections.Generic;

namespace mDiag.Core.Models {
    public class Table {
        public Table(string title) { Title = title; }
        public string Title { get; }
        public List<string> Headers { get; } = new List<string>();
        public List<string[]> Rows { get; } = new List<string[]>();
    }
}
