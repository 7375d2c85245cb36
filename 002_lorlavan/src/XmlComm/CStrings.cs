/*
 * Named text lookup in which LoadFromElement maps each child element's name to its text. Get falls
 * back to the name itself, so an unloaded or unknown entry shows its key.
 */
using System.Collections.Generic;
using System.Xml;

namespace lorlavan.src.XmlComm {
    public class CStrings : CResponseObject {
        public static string EDUCATION;
        public static string YEAR;

        private Dictionary<string, string> mStrings;

        /// <summary>
        /// Gets string of given name, or the name itself if there is no such string.
        /// </summary>
        public string Get(string name) {
            string value;
            if (mStrings != null && mStrings.TryGetValue(name, out value)) {
                return value;
            }
            return name;
        }

        public override void LoadFromElement(XmlElement element) {
            mStrings = new Dictionary<string, string>();

            foreach (XmlNode item in element.ChildNodes) {
                // A repeated name keeps the last element's text.
                mStrings[item.Name] = item.InnerText;
            }
        }

        public static void InitStrings() {
            CStrings strings = SendRequest();
            CsLib.Assert(strings != null);
        }

        /// <summary>
        /// Returns a new empty instance, so Get on it returns each name unchanged.
        /// </summary>
        public static CStrings SendRequest() {
            return new CStrings();
        }

        public CStrings() {
        }
    }
}
