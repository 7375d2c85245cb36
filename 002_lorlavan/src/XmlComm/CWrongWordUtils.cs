using System.Collections.Generic;
using System.IO;

namespace lorlavan.src.XmlComm {
    public static class CWrongWordUtils {
        /// <summary>
        /// Words of the local wrong-word store; null when it cannot be read.
        /// </summary>
        public static List<string> GetWrongWords() {
            return CXmlUtils.Deserialize<List<string>>(File.ReadAllText(CDirectories.FILES + CGlobDefs.FILENAME_XMLWRONGWORD));
        }
    }
}
