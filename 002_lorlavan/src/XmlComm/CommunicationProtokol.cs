using System.IO;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// File exchange with the host program: the result of a terminated exercise goes into the
    /// response file.
    /// </summary>
    public class CommunicationProtokol {
        private const string RESPONSE_FILE = "response.xml";
        private static CommunicationProtokol mInstance = new CommunicationProtokol();

        public static CommunicationProtokol Get() {
            return mInstance;
        }

        public FileInfo GetResponseFile() {
            return new FileInfo(CDirectories.FILES + RESPONSE_FILE);
        }
    }
}
