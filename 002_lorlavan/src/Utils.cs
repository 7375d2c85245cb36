namespace lorlavan.src
{
    public static class Utils
    {
        /// <summary>
        /// Exercise numbers, as LorlaVan.mCurrentExercise holds them.
        /// </summary>
        public enum EXERCISE
        {
            TEXT = 1,
            TAP_TEST = 2,
            BLIND_TEXT = 3
        }

        /// <summary>
        /// Marks appended to even and odd lines of scrolling text.
        /// </summary>
        public const string TEXTLINES_MARK_EVEN = "\u25CF";
        public const string TEXTLINES_MARK_ODD = "\u25CB";
    }
}
