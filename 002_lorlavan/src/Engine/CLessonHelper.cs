using System.Collections.Generic;
using System.Linq;

namespace lorlavan.src.Engine
{
    public static class CLessonHelper
    {
        /// <summary>
        /// Words of a dog-year block.
        /// </summary>
        public const int DOG_YEAR = CGlobDefs.PROGRESSBAR_DOG_YEAR;

        /// <summary>
        /// Average word length of the lesson text.
        /// </summary>
        public static float GetDifficulty(CLessonDescription description)
        {
            List<CWord> words = CWord.CreateWordList(description.pContent);
            return words.Count == 0 ? 0 : (float)words.Average(w => w.pText.Length);
        }

        /// <summary>
        /// Binary search of the last space at or before wordPosition in text; 0 when there is none.
        /// </summary>
        public static int BinSearch(int wordPosition, string text)
        {
            List<int> spaces = Enumerable.Range(0, text.Length).Where(i => text[i] == ' ').ToList();
            int index = spaces.BinarySearch(wordPosition);
            if (index < 0)
                index = ~index - 1;
            return index < 0 ? 0 : spaces[index];
        }
    }
}
