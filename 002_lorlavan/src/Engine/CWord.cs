using System.Collections.Generic;

namespace lorlavan.src.Engine {
    /// <summary>
    /// class for item of text and its start and end in text
    /// </summary>
    public class CWord {
        private string mText;
        protected int mPosStart;
        protected int mPosEnd;

        public string pText {
            get { return mText; }
        }

        public int pPosStart {
            get { return mPosStart; }
        }
        public int pPosEnd {
            get { return mPosEnd; }
        }

        public CWord(string text, int start, int end) {
            this.mText = text;
            this.mPosStart = start;
            this.mPosEnd = end;
        }

        /// <summary>
        /// Creates list of all words in text
        /// </summary>
        /// <param name="text">text to decompose to words</param>
        /// <returns>List of all words.</returns>
        public static List<CWord> CreateWordList(string text) {
            var wordList = new List<CWord>();

            int posStart, posEnd;
            // '\r' is not a separator, so with "\r\n" line ends a word keeps its trailing '\r'.
            string[] pieces = text.Split(' ', '\t', '\n');

            posStart = 0;
            posEnd = 0;

            for (int i = 0; i < pieces.Length; i++) {
                var piece = pieces[i];
                posEnd = posStart;

                // Empty pieces from repeated separators add no offset. Positions match the text
                // only when words are separated by exactly one character.
                if (piece.Trim().Length == 0) {
                    continue;
                }

                if (i > 0) {
                    posEnd += posEnd == 0 ? 0 : 1;
                }
                posEnd += piece.Length;

                // Example: "ab cd" gives "ab" (0,2) and "cd" (3,5). The end is one past the last
                // character.
                wordList.Add(new CWord(piece,
                                       posStart + i == 0 ? posStart : posStart + 1,
                                       posEnd));
                posStart = posEnd;
            }

            return wordList;
        }

        /// <summary>
        /// gets word at position.
        /// </summary>
        /// <returns>word at position or null if there is no such word</returns>
        public static CWord GetWordByPos(int position, List<CWord> wordList) {
            foreach (var item in wordList) {
                // Both bounds are inclusive, so the separator just after a word still maps to that
                // word. The first match wins.
                if (item.mPosStart <= position && item.mPosEnd >= position) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets list of strings of words for given position.
        /// First item is previous word to actual one, can be null
        /// Second item is actual word
        /// Third item is following word, can be null
        /// 
        /// Null return values means there is not such a word, for instance
        /// because of beginning or end of text.
        /// </summary>
        /// <param name="position">position of character at text. Determine words around</param>
        /// <param name="wordList">List of all words in text.</param>
        /// <returns>List of strings of words for given position.</returns>
        public static List<CWord> GetWordNeighboursByPos(int position, List<CWord> wordList) {
            var ret = new List<CWord>();

            for (int i = 0; i < wordList.Count; i++) {
                if (wordList[i].mPosStart <= position && wordList[i].mPosEnd >= position) {
                    if (i == 0) {
                        ret.Add(null);
                    } else {
                        ret.Add(wordList[i - 1]);
                    }
                    ret.Add(wordList[i]);
                    if (i + 1 == wordList.Count) {
                        ret.Add(null);
                    } else {
                        ret.Add(wordList[i + 1]);
                    }
                    return ret;
                }
            }
            // If no word covers the position, the list is empty rather than three nulls.
            return ret;
        }
    }
} // namespace lorlavan.src.Engine
