using System.IO;

namespace lorlavan.src
{
    /// <summary>
    /// Data directories under the program's directory, each ending with a separator.
    /// </summary>
    public static class CDirectories
    {
        /// <summary>
        /// Data files shipped with the program and the local stores (strings.xml, records.xml,
        /// wrongword.xml, the message store, the lesson log).
        /// </summary>
        public static readonly string FILES = Path.Combine(CFilesAndPaths.pProgramDirectory, "data") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Lesson class files (class_N).
        /// </summary>
        public static readonly string STORE = FILES + "store" + Path.DirectorySeparatorChar;
    }
}
