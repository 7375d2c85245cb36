namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Request to the web service: an Action of the given type with its parameters.
    /// </summary>
    public class CXmlMessage {
        private Action mAction = new Action();
        private CXmlStack mStack = new CXmlStack();

        public CXmlMessage(EActionType type) {
            mAction.Type = type;
            mAction.ActionParams = new CXmlActionActionParams();
        }

        public CXmlStack Stack {
            get { return mStack; }
        }

        public void Add(CXmlActionParam param) {
            mAction.ActionParams.Add(param);
        }

        /// <summary>
        /// Posts the request to url; gives the answer text, or null when the server cannot be
        /// reached.
        /// </summary>
        internal string Send(string url) {
            return CNorrolorCommUtils.Post(url, CXmlUtils.Serialize(mAction));
        }
    }

    /// <summary>
    /// ProcessStack: the message goes on the user's stack of handled requests (CUserData).
    /// </summary>
    public class CXmlStack {
        public bool ProcessStack { get; set; } = true;
    }
}
