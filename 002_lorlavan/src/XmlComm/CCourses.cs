using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace lorlavan.src.XmlComm {
    public class CCourses : ObservableCollection<CCourse>, IXmlResponse {
        /// <summary>
        /// The loaded courses (the base class keeps its Items protected).
        /// </summary>
        public new IList<CCourse> Items {
            get { return base.Items; }
        }

        /// <summary>
        /// Load all courses from element.
        /// </summary>
        /// <param name="element">element, where is they to be parsed.</param>
        public void LoadFromElement(XmlElement element) {
            int count = int.Parse(element.GetAttribute("count"), NumberStyles.Any, CultureInfo.InvariantCulture);

            // Anchors are numbered 1..count through the ANCHOR_NAME format.
            for (int i = 1; i <= count; i++) {
                string anchorName = string.Format(CNames.ANCHOR_NAME, i);
                XmlElement child = (XmlElement)element.GetElementsByTagName(anchorName)[0];

                CCourse course = new CCourse();

                course.LoadFromElement(child);

                CsLib.Assert(course != null);

                // Only courses whose type equals CNames.Blind are kept, so Count can be lower than
                // the count attribute.
                if (course.type == CNames.Blind) {
                    this.Add(course);
                }
            }
        }
    } // CCourses
} // namespace lorlavan.src.XmlComm
