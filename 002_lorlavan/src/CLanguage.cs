using System.IO;

namespace lorlavan.src
{
    /// <summary>
    /// Window texts by number and window name (key "CLoginWindow92", or "text62" without a window)
    /// and the UI language chosen in the language window.
    /// </summary>
    public static class CLanguage
    {
        private static readonly string mLanguageFile = CFilesAndPaths.pProgramDirectory + @"\language.lng";

        /// <summary>
        /// Culture name from language.lng, e.g. "de-DE"; "en-GB" when none was chosen.
        /// </summary>
        public static string mUILanguage = File.Exists(mLanguageFile) ? File.ReadAllText(mLanguageFile).Trim() : "en-GB";

        public static string GetText(int id, string context = null)
        {
            return CStrResources.GetString((context ?? "text") + id);
        }
    }
}
