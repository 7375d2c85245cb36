using System;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Shared record of the client computer: browser, Windows version, user and computer name.
    /// </summary>
    public class CClientPC {
        private static CClientPC mInstance;

        public string Browser { get; set; }
        public int OSVersion { get; set; }
        public string UserName { get; set; } = Environment.UserName;
        public string PCName { get; set; } = Environment.MachineName;

        public static CClientPC GetInstance() {
            return mInstance ?? (mInstance = new CClientPC());
        }
    }
}
