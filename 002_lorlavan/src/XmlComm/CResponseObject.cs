using System.Globalization;
using System.Xml;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Base of the objects read from a server answer. The common attributes are the error code and
    /// message of an error answer and the lesson number.
    /// </summary>
    public class CResponseObject : IXmlResponse {
        protected string mErrorMsg;
        protected string mLessonNumber;
        protected int mErrorCode;

        public string Message {
            get { return mErrorMsg; }
        }

        public int GetErrorCode() {
            return mErrorCode;
        }

        public virtual void LoadFromElement(XmlElement element) {
            mErrorCode = GetInt(element, "code", false);
            mErrorMsg = Get(element, "message", false);
            mLessonNumber = Get(element, "lesson", false);
        }

        /// <summary>
        /// Value of the attribute name, else the text of the child element name; null when both
        /// are missing, unless required, which throws.
        /// </summary>
        protected string Get(XmlElement element, string name, bool required) {
            if (element.HasAttribute(name))
                return element.GetAttribute(name);

            XmlElement child = element[name];
            if (child != null)
                return child.InnerText;

            if (required)
                throw new XmlException("<" + element.Name + "> has no " + name);
            return null;
        }

        /// <summary>
        /// A missing optional value gives 0.
        /// </summary>
        protected int GetInt(XmlElement element, string name, bool required) {
            string value = Get(element, name, required);
            return value == null ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
