/*
 * Course read from an XML element. LoadFromElement copies the element's attributes into fields,
 * splits a numeric flags attribute into two booleans, and adds one lesson for each lesson element.
 * Name, category and the lessons are read-only, while lang, type and pBlind can also be set.
 */
using System.Collections.Generic;
using System.Xml;

namespace lorlavan.src.XmlComm {
    public class CCourse : CResponseObject {
        private string mLang;
        private string mType;
        private bool mBlind;
        private bool mZavys;
        private string mName;
        private string mCategory;
        private List<CLesson> mItems = new List<CLesson>();

        public string Name {
            get { return mName; }
        }

        public string Category {
            get { return mCategory; }
        }

        /// <summary>
        /// Lessons of the course, from its lesson child elements in their order.
        /// </summary>
        public List<CLesson> Items {
            get { return mItems; }
        }

        public string lang {
            get {
                return mLang;
            }
            set {
                mLang = value;
            }
        }

        public string type {
            get {
                return mType;
            }
            set {
                mType = value;
            }
        }
        public bool pBlind {
            get {
                return mBlind;
            }
            set {
                mBlind = value;
            }
        }
        public bool pZavys {
            get {
                return mZavys;
            }
        }

        public override void LoadFromElement(XmlElement element) {
            // The attribute must be an integer or int.Parse throws. Bit 1 sets mBlind and bit 2
            // sets mZavys, so 3 sets both and 2 sets only mZavys.
            int flags = int.Parse(element.GetAttribute("design-module-editable"));
            mBlind = (flags & 1) != 0;
            mZavys = (flags & 2) != 0;
            mLang = element.GetAttribute("lang");
            mType = element.GetAttribute("type");
            mName = element.GetAttribute("name");
            mCategory = element.GetAttribute("category");

            // GetElementsByTagName also finds lesson elements nested deeper. The list is not
            // cleared first, so loading twice appends the lessons again.
            foreach (XmlElement lesson in element.GetElementsByTagName("lesson")) {
                mItems.Add(new CLesson { Name = lesson.GetAttribute("name") });
            }
        }
    }
}
