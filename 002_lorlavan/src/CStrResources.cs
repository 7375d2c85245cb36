using System.Xml;
using lorlavan.src.XmlComm;

namespace lorlavan.src
{
    /// <summary>
    /// The program's one strings table, strings.xml in CDirectories.FILES (element name = key).
    /// Every text lookup reads it; a key without text comes back as itself.
    /// </summary>
    public static class CStrResources
    {
        private static CStrings mStrings;

        public static string GetString(string id)
        {
            if (mStrings == null)
            {
                XmlDocument document = new XmlDocument();
                document.Load(CDirectories.FILES + "strings.xml");
                mStrings = new CStrings();
                mStrings.LoadFromElement(document.DocumentElement);
            }
            return mStrings.Get(id);
        }
    }
}
