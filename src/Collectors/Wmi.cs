/*
 * Thin WMI helpers: queries default to the root\cimv2 namespace, missing properties read as an
 * empty string or 0, and byte counts print as gigabytes with one decimal.
 */
using System;
using System.Globalization;
using System.Management;

namespace mDiag.Core.Collectors {
    public static class Wmi {
        public static ManagementObjectCollection Query(string wql) => Query(@"root\cimv2", wql);
        public static ManagementObjectCollection Query(string scope, string wql) => new ManagementObjectSearcher(scope, wql).Get();
        public static string S(ManagementObject o, string name) => o[name]?.ToString() ?? "";
        public static long L(ManagementObject o, string name) => o[name] == null ? 0 : Convert.ToInt64(o[name], CultureInfo.InvariantCulture);
        /// <summary>
        /// Divides by 1024³, so 8589934592 bytes gives "8.0 GB".
        /// </summary>
        public static string Gb(long bytes) => (bytes / 1073741824.0).ToString("F1", CultureInfo.InvariantCulture) + " GB";
    }
}
