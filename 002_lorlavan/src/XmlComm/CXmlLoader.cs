using System.Xml;

namespace lorlavan.src.XmlComm {
    internal static class CXmlLoader {
        /// <summary>
        /// Exercise type of an exercise element (its type attribute), for CExercise.CreateObject.
        /// </summary>
        public static string ElementType(XmlElement element) {
            return element.GetAttribute("type");
        }
    }
}
