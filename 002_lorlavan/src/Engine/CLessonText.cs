using System.Collections.Generic;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Text of a lesson with its pause time in seconds.
    /// </summary>
    public class CLessonText
    {
        public readonly int MAX_REPETITION = 20;
        public string mText;
        public int mPauseTime;

        public CLessonText(string text, int pauseTime)
        {
            mText = text;
            mPauseTime = pauseTime;
        }

        /// <summary>
        /// Start of the word with the given index; the text's length past the last word.
        /// </summary>
        public int GetWordPosition(int wordIndex)
        {
            List<CWord> words = CWord.CreateWordList(mText);
            return wordIndex < words.Count ? words[wordIndex].pPosStart : mText.Length;
        }
    }
}
