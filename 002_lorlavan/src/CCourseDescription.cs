namespace lorlavan.src
{
    /// <summary>
    /// Description of the current course.
    /// </summary>
    public class CCourseDescription
    {
        private static CCourseDescription mInstance = new CCourseDescription();

        public static CCourseDescription Instance()
        {
            return mInstance;
        }

        /// <summary>
        /// Course flag that switches on keystroke counting in CTextUtils.GetKeyStrokesCount.
        /// </summary>
        public bool PetrStude { get; set; }
    }
}
