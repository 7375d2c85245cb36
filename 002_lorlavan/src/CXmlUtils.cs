/*
 * Generic XML conversion with XmlSerializer. Deserialize reads through an XmlReader that prohibits
 * DTDs and has no resolver. It returns default(T) for any failure, including null, empty or
 * malformed text, so callers cannot tell these cases from a real default value. Serialize uses a
 * default XmlWriter over a StringWriter, so the text begins with an XML declaration, and its
 * exceptions reach the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace lorlavan.src
{
    public static class CXmlUtils
    {
        public static T Deserialize<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            var result = default(T);

            try
            {     
                // if xml is empty - default value is returned
                var xmlStream = new MemoryStream(Encoding.UTF8.GetBytes(xml));

                var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });

                result = (T)serializer.Deserialize(reader);

                xmlStream.Dispose();
            }
            catch (Exception)
            {
            }

            return result;
        }
        public static string Serialize<T>(T obj)
        {
            string xml = string.Empty;
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (var stringWriter = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter))
                {
                    serializer.Serialize(writer, obj);
                    xml = stringWriter.ToString();
                }
            }

            return xml;
        }
    }
}
