/*
 * Classifies an XML reply by its root element. Parse failures and unknown roots give FAULT, an
 * Action root's ActionName picks ACTION_SE or ACTION_SEND, and a Profile root gives DATA_PROFILE.
 * The string overloads parse the text and then defer to the XmlDocument overload, which returns
 * the root for any parsed document.
 */
using System;
using System.Xml;

namespace lorlavan.src.XmlComm {
    public class CCommResponse {

        public static EResponseType GetResponseType(String xml) {
            EResponseType type;
            CCommResponse.GetRootElement(xml, out type);
            return type;
        }

        public static EResponseType GetResponseType(XmlDocument xmlDoc) {
            EResponseType type;
            CCommResponse.GetRootElement(xmlDoc, out type);
            return type;
        }

        public static XmlElement GetRootElement(String xml, out EResponseType respType) {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, the parser does not fetch external resources such as DTDs
            // while loading.
            xmlDoc.XmlResolver = null;
            respType = new EResponseType();
            try {
                xmlDoc.LoadXml(xml);
            } catch (System.Xml.XmlException) {
                // Malformed XML yields FAULT with a null root, so callers of GetRootElement must
                // check for null.
                respType = EResponseType.FAULT;
                return null;
            }
        
            return CCommResponse.GetRootElement(xmlDoc, out respType);
        }

        public static XmlElement GetRootElement(XmlDocument xmlDoc, out EResponseType respType) {
            respType = EResponseType.FAULT;
            XmlElement root = xmlDoc.DocumentElement;

            // An Action root with any other ActionName value, or with no ActionName at all, keeps
            // FAULT. For example, ActionName="other" returns the root with FAULT.
            if (root.Name == "Action") {
                if (root.HasAttribute("ActionName")) {
                    XmlAttribute act = root.GetAttributeNode("ActionName");
                    if (act.Value == "selectexercise")
                        respType = EResponseType.ACTION_SE;

                    if (act.Value == "sendAction")
                        respType = EResponseType.ACTION_SEND;

                    return root;
                }
            }

            if (root.Name == "Profile") {
                respType = EResponseType.DATA_PROFILE;

                return root;
            }


            return root;
        }
    }


}
