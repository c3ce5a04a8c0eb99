/*
 * Builds a human-readable report subject and a file-name stem from the customer, the computer name
 * and a timestamp.
 */
using System;
using System.Text;

namespace mDiag.Core {
    public static class Naming {
        public static string Subject(string customer, string computer, DateTime when) {
            return "Diagnostika — " + customer + " / " + computer + " / " + when.ToString("yyyy-MM-dd HH:mm");
        }
        public static string FileStem(string computer, DateTime when) {
            return "mDiag_" + Sanitize(computer) + "_" + when.ToString("yyyy-MM-dd_HHmmss");
        }
        /// <summary>
        /// Replaces every character other than a letter, digit, '-' or '.' with '_', so "PC 01/A"
        /// becomes "PC_01_A" at the same length, and null or empty input gives "unknown".
        /// </summary>
        public static string Sanitize(string s) {
            if (string.IsNullOrEmpty(s)) return "unknown";
            var sb = new StringBuilder(s.Length);
            foreach (char ch in s) {
                bool keep = char.IsLetterOrDigit(ch) || ch == '-' || ch == '.';
                sb.Append(keep ? ch : '_');
            }
            return sb.ToString();
        }
    }
}
