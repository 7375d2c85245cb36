using System.Xml;
using lorlavan.src.LogIn;

namespace lorlavan.src.XmlComm {
    internal static class CLesson13DB {
        /// <summary>
        /// Asks the web service for the patterns of lesson lessonId of type 13 (the user's own
        /// content). Throws when there is no answer.
        /// </summary>
        internal static CLesson13DBPatterns GetPatterns(int lessonId) {
            CXmlMessage message = new CXmlMessage(EActionType.getType13UserContent);
            message.Add(new CXmlActionParam("lesson", lessonId.ToString()));
            message.Add(new CXmlActionParam("user", CUserData.Instance().UserName));

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(message.Send(CSettings.Instance().pWebService));

            CLesson13DBPatterns patterns = new CLesson13DBPatterns();
            patterns.LoadFromElement(doc.DocumentElement);
            return patterns;
        }
    }
}
