using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using lorlavan.src.LogIn;
using SLF;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Client side of the server protocol: each request is a CMessage posted to the web service,
    /// each answer the XML of the object asked for, or a CMessage whose MessageError tells what
    /// failed. Also writes and reads the local stores.
    /// </summary>
    public static class CNorrolorCommUtils {
        private const string MESSAGE_STORE = "mMessage.msg";
        private const string RECORDS_STORE = "records.xml";

        /// <summary>
        /// Sends a serialized message; an answer to a records request is kept in the local records
        /// store.
        /// </summary>
        public static Enums.ERROR_CODE CheckOut(string xml) {
            string answer = Post(CSettings.Instance().pWebService, xml);
            CMessage reply = CXmlUtils.Deserialize<CMessage>(answer);

            if (reply == null)
                return answer == null ? Enums.ERROR_CODE.ERR_CONNECTION : Enums.ERROR_CODE.ERR_SERVER;
            if (reply.MessageError != null)
                return Enums.ERROR_CODE.ERR_SERVER;

            if (reply.Action == Enums.ACTION_TYPE.ACT_REQUEST_RECORDS.ToString())
                WriteStore(RECORDS_STORE, answer);
            return Enums.ERROR_CODE.ERR_OK;
        }

        /// <summary>
        /// Version of the program on the server, -1 on error.
        /// </summary>
        public static int CheckVersion(out CError error) {
            CMessage reply = Request<CMessage>(CreateMessage(Enums.ACTION_TYPE.ACT_CHECK_VERSION.ToString(), null, null), out error);
            return reply == null ? -1 : int.Parse(reply.Version);
        }

        /// <summary>
        /// 1 when the server offers a mandatory update for this version, 0 when not, -1 on error.
        /// </summary>
        public static int IsUpdateNecessary(out CError error) {
            CMessage reply = Request<CMessage>(CreateMessage(Enums.ACTION_TYPE.ACT_UPDATE.ToString(), null, null), out error);
            if (reply == null)
                return -1;
            return reply.MessageDownload != null && reply.MessageDownload.Mandatory ? 1 : 0;
        }

        /// <summary>
        /// Runs action when the server answers; otherwise the error is only logged.
        /// </summary>
        public static void Connect(System.Action action) {
            CError error;
            if (Request<CMessage>(CreateMessage(Enums.ACTION_TYPE.ACT_CONNECT.ToString(), null, null), out error) != null)
                action();
        }

        public static CMessages GetMessages(string mode, out CError error) {
            return Request<CMessages>(CreateMessage(Enums.ACTION_TYPE.ACT_GET_MESSAGES.ToString(), "mode", mode), out error);
        }

        /// <summary>
        /// Messages of the local message store, without asking the server.
        /// </summary>
        public static CMessages GetTestMessages() {
            string path = CDirectories.FILES + MESSAGE_STORE;
            List<CMessage> stored = File.Exists(path) ? CXmlUtils.Deserialize<List<CMessage>>(File.ReadAllText(path)) : null;
            return new CMessages { Messages = stored ?? new List<CMessage>() };
        }

        /// <summary>
        /// The logged-in user's courses; null on error.
        /// </summary>
        public static CCourses GetUserCoursesItems() {
            CError error;
            XmlElement root = Request<XmlElement>(CreateMessage(Enums.ACTION_TYPE.ACT_GET_COURSES.ToString(), "user", CUserData.Instance().UserName), out error);
            if (root == null)
                return null;

            CCourses courses = new CCourses();
            courses.LoadFromElement(root);
            return courses;
        }

        /// <summary>
        /// The logged-in user's results from the index-th on; null on error.
        /// </summary>
        public static CEvents GetUserCoursesData(int index) {
            CMessage request = CreateMessage(Enums.ACTION_TYPE.ACT_GET_COURSES_DATA.ToString(), "user", CUserData.Instance().UserName);
            request.Params.Add(new CXmlActionParam("index", index.ToString()));
            CError error;
            return Request<CEvents>(request, out error);
        }

        public static void WriteMessageStore(string xml) {
            WriteStore(MESSAGE_STORE, xml);
        }

        public static void WriteWordStore(string xml) {
            WriteStore(CGlobDefs.FILENAME_XMLWRONGWORD, xml);
        }

        private static void WriteStore(string name, string xml) {
            Directory.CreateDirectory(CDirectories.FILES);
            File.WriteAllText(CDirectories.FILES + name, xml);
        }

        /// <summary>
        /// Request of this program's version, with one named value when name is given.
        /// </summary>
        internal static CMessage CreateMessage(string action, string name, string value) {
            CMessage message = new CMessage { Action = action, Version = CGlobDefs.ZAVVY_VERSION, RoughVersion = CGlobDefs.ZAVVY_ROUGH_VERSION };
            if (name != null)
                message.Params.Add(new CXmlActionParam(name, value));
            return message;
        }

        /// <summary>
        /// Posts request and reads the answer as T. An error answer or no answer gives null and
        /// the error, which is logged.
        /// </summary>
        private static T Request<T>(CMessage request, out CError error) where T : class {
            string answer = Post(CSettings.Instance().pWebService, CXmlUtils.Serialize(request));
            T result = CXmlUtils.Deserialize<T>(answer);
            CMessage reply = result as CMessage ?? CXmlUtils.Deserialize<CMessage>(answer);

            error = reply != null ? reply.MessageError : null;
            if (result == null && error == null)
                error = new CError { Type = (answer == null ? Enums.ERROR_CODE.ERR_CONNECTION : Enums.ERROR_CODE.ERR_SERVER).ToString(), Request = request.Action };
            if (error == null)
                return result;

            Logger.pInstance.Error(request.Action + ": " + error.Type);
            return null;
        }

        /// <summary>
        /// Posts xml to url and gives the answer text, or null when the server cannot be reached.
        /// </summary>
        internal static string Post(string url, string xml) {
            try {
                using (WebClient client = new WebClient()) {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    return client.UploadString(url, xml);
                }
            } catch (WebException ex) {
                Logger.pInstance.Error(url + ": " + ex.Message);
                return null;
            }
        }
    }
}
