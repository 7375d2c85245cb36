namespace lorlavan.src
{
    /// <summary>
    /// Counts the characters of the current line while a text is walked.
    /// </summary>
    public class CLineHelper
    {
        private int mLineStart;

        /// <summary>
        /// Position after the last counted character.
        /// </summary>
        public int CharLast { get; set; }

        public int CharCounter
        {
            get { return CharLast - mLineStart; }
        }

        public void Add()
        {
            CharLast++;
        }

        public void Add(int count)
        {
            CharLast += count;
        }

        /// <summary>
        /// Starts a new line after the last counted character.
        /// </summary>
        public void Zero()
        {
            mLineStart = CharLast;
        }
    }
}
