using System.Collections.Generic;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Default contents of the local stores.
    /// </summary>
    public static class CXmlStoreUtils {
        /// <summary>
        /// Message store holding only the client record (browser, Windows version, user, computer).
        /// </summary>
        public static string PrepareMessageStore() {
            CClientPC clientPC = CClientPC.GetInstance();
            CMessage message = CNorrolorCommUtils.CreateMessage(Enums.ACTION_TYPE.ACT_CLIENT_INFO.ToString(), "browser", clientPC.Browser);
            message.Params.Add(new CXmlActionParam("os", clientPC.OSVersion.ToString()));
            message.Params.Add(new CXmlActionParam("user", clientPC.UserName));
            message.Params.Add(new CXmlActionParam("computer", clientPC.PCName));
            return CXmlUtils.Serialize(new List<CMessage> { message });
        }

        /// <summary>
        /// Wrong-word store without words.
        /// </summary>
        public static string PrepareWordStore() {
            return CXmlUtils.Serialize(new List<string>());
        }
    }
}
