/*
 * One labelled value in a section; the example runner prints ⚠ before fields whose Warning is set.
 */
namespace mDiag.Core.Models {
    public class Field {
        public Field(string label, string value, bool warning = false) { Label = label; Value = value; Warning = warning; }
        public string Label { get; }
        public string Value { get; }
        public bool Warning { get; }
    }
}
