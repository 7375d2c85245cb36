using System.Collections.Generic;
using System.Linq;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// One progress series: a name and its results, oldest first.
    /// </summary>
    public class CProgressDataItem {
        public string Name { get; private set; }
        public List<CEvent> Events { get; private set; }
        /// <summary>
        /// Names of the courses with results here; null when there are none.
        /// </summary>
        public List<string> Courses { get; private set; }

        public CProgressDataItem(string name, List<CEvent> events) {
            Name = name;
            Events = events;
            Courses = events.Count > 0 ? events.Select(e => e.Course).Distinct().ToList() : null;
        }

        /// <summary>
        /// Mean value of the results in percent, 0 without results.
        /// </summary>
        public double Average {
            get { return Events.Count > 0 ? Events.Average(e => e.Value) : 0; }
        }
    }
}
