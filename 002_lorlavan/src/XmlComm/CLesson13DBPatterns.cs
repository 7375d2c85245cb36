/*
 * Collects the inner text of each pattern child element into a new list on each load; any other
 * child node triggers an assertion and is skipped.
 */
using System.Collections.Generic;
using System.Xml;

namespace lorlavan.src.XmlComm {
    class CLesson13DBPatterns : CResponseObject {
        private List<string> mPatterns;

        internal List<string> pPatterns {
            get { return mPatterns; }
        }

        public override void LoadFromElement(XmlElement element) {
            mPatterns = new List<string>();

            foreach (XmlNode item in element.ChildNodes) {
                if (item.Name == CNames.PATTERN_NAME) {
                    mPatterns.Add(item.InnerText);
                    continue;
                }
                CsLib.Assert(false);
            }            
        }
    }
}
