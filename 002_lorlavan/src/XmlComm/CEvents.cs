using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// The user's results in their courses, as GetUserCoursesData returns them (oldest first).
    /// </summary>
    public class CEvents {
        [XmlElement("Event")]
        public List<CEvent> Events { get; set; } = new List<CEvent>();
    }

    /// <summary>
    /// One result: course and its category, lesson, date, and the value reached (percent).
    /// </summary>
    public class CEvent {
        [XmlAttribute] public string Course { get; set; }
        [XmlAttribute] public string Category { get; set; }
        [XmlAttribute] public string Lesson { get; set; }
        [XmlAttribute] public DateTime Date { get; set; }
        [XmlAttribute] public int Value { get; set; }
    }
}
