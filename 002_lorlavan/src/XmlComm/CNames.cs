namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Element and attribute values of the server's XML answers.
    /// </summary>
    internal static class CNames {
        /// <summary>
        /// Children of a list are numbered from 1: a1, a2, ...
        /// </summary>
        public const string ANCHOR_NAME = "a{0}";
        /// <summary>
        /// Course type of the typing courses this program runs.
        /// </summary>
        public const string Blind = "blind";
        public const string PATTERN_NAME = "pattern";
    }
}
