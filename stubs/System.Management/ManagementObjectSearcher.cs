// Stand-in for WMI (System.Management) off Windows: answers "SELECT * FROM <Class> [WHERE <Prop>=|<><value>]"
// from $WINHOST/wmi/<Class>.txt, written as "wmic path <Class> get /format:list" prints it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management {
    public class ManagementObject {
        internal readonly Dictionary<string, object> Props = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A property that is not present gives null in this stub, whereas System.Management throws
        /// a ManagementException for an unknown property name.
        /// </summary>
        public object this[string name] { get { object v; return Props.TryGetValue(name, out v) ? v : null; } }
    }

    public class ManagementObjectCollection : IEnumerable {
        private readonly List<ManagementObject> _items;
        internal ManagementObjectCollection(List<ManagementObject> items) { _items = items; }
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class ManagementObjectSearcher {
        private static readonly Regex Wql = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*(<>|=)\s*'?([^']*?)'?)?\s*$", RegexOptions.IgnoreCase);
        private readonly string _query;
        /// <summary>
        /// The scope argument is ignored here, unlike System.Management, which queries that
        /// namespace.
        /// </summary>
        public ManagementObjectSearcher(string scope, string query) { _query = query; }

        public ManagementObjectCollection Get() {
            Match m = Wql.Match(_query);
            if (!m.Success) throw new NotSupportedException("WQL: " + _query);
            string file = Path.Combine(Environment.GetEnvironmentVariable("WINHOST") ?? "", "wmi", m.Groups[1].Value + ".txt");
            var all = File.Exists(file) ? Parse(File.ReadAllLines(file)) : new List<ManagementObject>();
            if (m.Groups[2].Success) {
                bool eq = m.Groups[3].Value == "=";
                all = all.Where(o => string.Equals((o[m.Groups[2].Value] ?? "").ToString(), m.Groups[4].Value, StringComparison.OrdinalIgnoreCase) == eq).ToList();
            }
            return new ManagementObjectCollection(all);
        }

        private static List<ManagementObject> Parse(string[] lines) {
            var list = new List<ManagementObject>();
            ManagementObject cur = null;
            foreach (string line in lines.Select(l => l.Trim())) {
                int i = line.IndexOf('=');
                if (i <= 0) { if (line.Length == 0) cur = null; continue; }
                if (cur == null) list.Add(cur = new ManagementObject());
                string v = line.Substring(i + 1);
                cur.Props[line.Substring(0, i)] = v.Length == 0 ? null
                    : v.StartsWith("{") ? Regex.Matches(v, "\"([^\"]*)\"").Cast<Match>().Select(x => x.Groups[1].Value).ToArray()
                    : (object)v;
            }
            return list;
        }
    }
}
