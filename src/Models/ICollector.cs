/*
 * A diagnostic source; the engine titles the section with Name when Collect throws or returns
 * null.
 */
namespace mDiag.Core.Models {
    public interface ICollector {
        string Name { get; }
        ReportSection Collect();
    }
}
