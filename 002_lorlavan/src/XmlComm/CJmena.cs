namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Names of the protocol: the records categories and the request builder.
    /// </summary>
    public static class CJmena {
        public const string ATTR_CATEGORY = "category";

        public const int CATEGORY_PERCENT = 10;
        public const int CATEGORY_PERCENT20 = 20;
        public const int CATEGORY_PERCENT30 = 30;
        public const int CATEGORY_PERCENT40 = 40;
        public const int CATEGORY_SPEED = 0;

        /// <summary>
        /// Request of the given action carrying one named value.
        /// </summary>
        public static CMessage GetJmenoByEnum(string actionType, string attribute, string value) {
            return CNorrolorCommUtils.CreateMessage(actionType, attribute, value);
        }
    }
}
