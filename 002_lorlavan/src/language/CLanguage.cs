using lorlavan.src;

namespace lorlavan.language
{
    /// <summary>
    /// Texts by name (key of the strings table); a name without text, e.g. "Zmen heslo", is shown
    /// as it is.
    /// </summary>
    public class CLanguage
    {
        private static CLanguage mInstance = new CLanguage();

        public static CLanguage Get()
        {
            return mInstance;
        }

        public string GetString(string key)
        {
            return CStrResources.GetString(key);
        }
    }
}
