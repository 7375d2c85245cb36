/*
 * Compares the text typed in a target RichTextBox against an expected source string and stores the
 * result in shared state: error count, completeness, counting style, and either a list of per-line
 * text segments or a character diff list. CompareWithOrigin and CompareWithRevertText build
 * CTextSegment objects, run each segment's cross check and sum the error counts, paint the results
 * through CVisualizer, and then compute word completeness. DiffCompare instead diffs characters
 * with diff_match_patch and derives completeness from that diff. Each compare needs pTargetRTB set
 * first, and it replaces the segments and counts left by the previous call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using CytaRen.RTB;

namespace CytaRen.CompareEngine
{
    /// <summary>
    /// Class responsible for proper highlighting differences between strings.
    /// </summary>
    public class CompareComponent
    {
        #region Properties

        public int pErrorCount { get; private set; } // count of errors to the last compare

        public bool pMergeErrors { get; set; } // flag if errors should be merged

        public float pCompleteness { get; private set; } // completeness index

        public RichTextBox pSourceRTB { get; set; } // source rich text box object

        public RichTextBox pTargetRTB { get; set; } // target rich text box object

        public List<CTextSegment> pSegmentList { get; private set; } // list of text segments

        /// <summary>
        /// Set only by DiffCompare; it stays null until that method runs, since the constructor
        /// leaves it unset.
        /// </summary>
        public List<CDiffItem> pDiffList { get; private set; }

        /// <summary>
        /// Set by CompareWithOrigin and CompareWithRevertText; DiffCompare leaves it as it was.
        /// </summary>
        public EErrorCounting pErrorCountingStyle { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Gathers report strings from every segment in list order; returns an empty list when no
        /// compare has built any segments.
        /// </summary>
        public List<string> GetErrorStrings()
        {
            var list = new List<string>();

            foreach (var item in pSegmentList)
                list.AddRange(item.GetErrorStrings());

            return list;
        }

        #endregion


        #region Static methods

        /// <summary>
        /// Counts the keys needed to type text: each character counts one, an uppercase character
        /// counts two, and the pilcrow mark counts nothing. For "Ab¶" the sum is 2 + 1 = 3.
        /// </summary>
        public static int GetKeyStrokesCount(string text)
        {
            int count = 0;            
            for (int z = 0; z < text.Length; z++)
            {
                char ch = text[z];
                if (ch == '¶')
                    continue;
                if (char.IsUpper(ch))
                    count ++;
                count ++;
            }
            return count;
        }

        #endregion


        #region Constructors of the class

        /// <summary>
        /// pDiffList and the numeric results keep their defaults until a compare method runs.
        /// </summary>
        public CompareComponent()
        {
            pMergeErrors = false;
            pSourceRTB = null;
            pTargetRTB = null;
            pSegmentList = new List<CTextSegment>();
        }

        #endregion

        #region Compare functions

        /// <summary>
        /// Splits the target text into lines and pairs each line with sourceString as a segment, so
        /// the source is expected once per line. repeatCount fixes how many lines hold the source.
        /// A value of 1 treats the whole text as one segment. A positive value gives later lines an
        /// empty source and pads missing lines with empty targets. A value of -1 gets special
        /// handling of the last line's final word.
        /// </summary>
        public void CompareWithOrigin(string sourceString, int repeatCount, bool countSeparateErrors)
        {            
            if (pTargetRTB == null)
            {
                SLF.Logger.pInstance.Error("Compare component needs to have filled target RTB");
                return;
            }

            // Runs before Text is read, so the segments see the text after the box's own character
            // replacement.
            if (pTargetRTB is CMyRTB)
                (pTargetRTB as CMyRTB).ReplaceAlternationChars();

			var texts = pTargetRTB.Text.Split('\n');
            
            // With a single repeat, newlines stay inside one segment instead of splitting it.
            if (repeatCount == 1)
                texts = new string[] { pTargetRTB.Text };
            
            // A trailing blank line, as left by a final newline, would otherwise become a segment
            // with no typed text.
            if (texts.Length > 0 && texts.Last().Trim() == "")
                texts = texts.Take(texts.Length - 1).ToArray();
            
            pSegmentList.Clear();

            int currentOffset = 0;
            int currentRTFOffset = 0;

            for (int i = 0; i < texts.Length; i++)
            {
                var targetText = texts[i];
                // Lines past the expected repeat count get an empty source, so nothing on them can
                // match.
                if (repeatCount > 0 && repeatCount <= i)
                    pSegmentList.Add(new CTextSegment("", targetText, currentOffset, currentRTFOffset));
                else
                    pSegmentList.Add(new CTextSegment(sourceString, targetText, currentOffset, currentRTFOffset));

                // The plain offset skips the line plus its newline; the RTF offset grows by the
                // line length minus one. After a line "abc" at offset 0, the next segment starts
                // at 4 with RTF offset 2.
                currentOffset += (targetText.Length + 1); // next segment
                currentRTFOffset += (targetText.Length - 1);
            }

            // Lines not typed yet still get a segment with an empty target, so all their source
            // words are still compared and counted.
            for (int i = texts.Length; i < repeatCount; i++)
            {
                pSegmentList.Add(new CTextSegment(sourceString, "", currentOffset, currentRTFOffset));
            }

            // In open-ended mode the final error of the last segment is dropped before the counts
            // are compared.
            if (repeatCount == -1 && pSegmentList.Count > 0)
                pSegmentList.Last().RemoveLastError();

            // Counts errors with and without the last typed word and keeps the smaller count. Each
            // DoCrossCheck(true, ...) pass again drops the last segment's final error.
            if (repeatCount == -1 && pSegmentList.Count > 0 && pSegmentList.Last().mTargetWordList.Count > 0)
            {
                int plus = DoCrossCheck(true, countSeparateErrors);
                
                var lastTargetWord = pSegmentList.Last().mTargetWordList.Last();
                pSegmentList.Last().mTargetWordList.Remove(lastTargetWord);
                pSegmentList.Last().ProcessParsedTexts();

                int minus = DoCrossCheck(true, countSeparateErrors);

                // Keeping the word gave fewer errors, so it is put back and the check rerun.
                // Without the rerun, the segments would keep the error state of the shorter word
                // list, and the visualizer would paint that state.
                if (plus < minus)
                {
                    pSegmentList.Last().mTargetWordList.Add(lastTargetWord);
                    pSegmentList.Last().ProcessParsedTexts();

                    DoCrossCheck(true, countSeparateErrors);
                }

                // For plus 3 and minus 2 the word stays removed and the count is 2.
                pErrorCount = Math.Min(plus, minus);
            }
            else
                pErrorCount = DoCrossCheck(false, countSeparateErrors);
                
            // Visualizing and completeness both read the segments, so they run after the final
            // cross check.
            pErrorCountingStyle = countSeparateErrors ? EErrorCounting.Separate : EErrorCounting.Merge;            
            CVisualizer.VisualizeInRTB(pSegmentList, pSourceRTB, pTargetRTB);
            EvaluateCompleteness();
        }

        /// <summary>
        /// Expects the target to hold the source followed by its character-reversed copy. The whole
        /// target text forms one segment whose expected text is the source, a pilcrow and newline,
        /// then the reversed source; for "abc" that is "abc¶\ncba".
        /// </summary>
        public void CompareWithRevertText(string sourceString, bool countSeparateErrors)
        {
            if (pTargetRTB == null)
            {
                SLF.Logger.pInstance.Error("Compare component needs to have filled target RTB");
                return;
            }

            if (pTargetRTB is CMyRTB)
                (pTargetRTB as CMyRTB).ReplaceAlternationChars();

            char[] arr = sourceString.ToCharArray();
            Array.Reverse(arr);
            string revertString = new string(arr);

            string[] texts = new string[] { pTargetRTB.Text }; 
            
			int textCount = texts.Length;
            
            pSegmentList.Clear();

            if (textCount >= 2)
            {
                pSegmentList.Add(new CTextSegment(sourceString, texts[0], 0, 0));
                pSegmentList.Add(new CTextSegment(revertString, texts[1], texts[0].Length + 1, texts[0].Length - 2));                
            }
            else if (textCount == 1)
            {
                pSegmentList.Add(new CTextSegment(sourceString + "¶\n" + revertString, texts[0], 0, 0));
            }
            else
            {
                pSegmentList.Add(new CTextSegment(sourceString, "", 0, 0));
                pSegmentList.Add(new CTextSegment(revertString, "", 0, 0));
            }

            int errorCount = 0;

            // Each segment is checked and counted under the chosen style; unlike
            // CompareWithOrigin, no error is removed.
            foreach (CTextSegment segment in pSegmentList)
            {
                segment.DoCrossCheck();
                errorCount += segment.GetErrorCount(countSeparateErrors ? EErrorCounting.Separate : EErrorCounting.Merge);
            }

            pErrorCount = errorCount;
            pErrorCountingStyle = countSeparateErrors ? EErrorCounting.Separate : EErrorCounting.Merge;
            CVisualizer.VisualizeInRTB(pSegmentList, pSourceRTB, pTargetRTB);            
            EvaluateCompleteness();
        }

        /// <summary>
        /// Runs every segment's cross check in order and sums their error counts under the chosen
        /// style. With removeLastError, only the final segment loses its last error, and only after
        /// its check has produced it.
        /// </summary>
        private int DoCrossCheck(bool removeLastError, bool countSeparateErrors)
        {
            int errorCount = 0;

            for (int i = 0; i < pSegmentList.Count; i++)
            {
                var segment = pSegmentList[i];
                segment.DoCrossCheck();

                if (removeLastError)
                    if (i == pSegmentList.Count - 1)
                        segment.RemoveLastError();

                errorCount += segment.GetErrorCount(countSeparateErrors ? EErrorCounting.Separate : EErrorCounting.Merge);
            }

            return errorCount;
        }

        /// <summary>
        /// Compares characters instead of words. Spaces are stripped from the source, the target
        /// text is diffed against it, and every character in a non-equal diff item counts as one
        /// error.
        /// </summary>
        public void DiffCompare(string sourceString)
        {
            if (pTargetRTB == null)
            {
                SLF.Logger.pInstance.Error("Compare component needs to have filled target RTB");
                return;
            }

            if (pTargetRTB is CMyRTB)
                (pTargetRTB as CMyRTB).ReplaceAlternationChars();
            
            sourceString = sourceString.Replace(" ", "").Trim();
			var resultList = ProcessDiff(sourceString, pTargetRTB.Text);

            pDiffList = resultList;

            int errCount = 0;
            foreach (var item in resultList)
                if (item.pType != EDiffType.Equal)
                    errCount += item.pText.Length;

            pErrorCount = errCount;

            {
                // Completeness is one minus the error share: 3 errors against a 20-character
                // source give 0.85. It drops below zero when errors outnumber source characters.
                float prem = ((float)errCount / sourceString.Length) * 100.0f;
                pCompleteness = (100.0f - prem) / 100.0f;
                CVisualizer.VisualizeInRTB(resultList, pSourceRTB, pTargetRTB);
            }
        }

        /// <summary>
        /// Share of source words that the segments report as complete; with no source words at all
        /// it is 1.0.
        /// </summary>
        public void EvaluateCompleteness()
        {
            int completeWords = 0;
            int totalWords = 0;
            foreach (var item in pSegmentList)
            {
                completeWords += item.GetCompleteWords();
                totalWords += item.mSourceWordList.Count;
            }

            if (totalWords == 0)
                pCompleteness = 1.0f;
            else
                pCompleteness = (float)completeWords / totalWords;
        }

		/// <summary>
		/// Sums the keystrokes of typed words that are linked to a source word and differ from it
		/// in length by at most 10 characters, then adds separators. Only separators of linked
		/// words count, and the smaller of the source and target totals is used, so extra spacing
		/// on one side adds nothing. Linked words "Ab" and "cd" with one-space separators on both
		/// sides give 3 + 2 + 2 = 7.
		/// </summary>
		public int GetRawKeyStrokeSum()
		{
            int rawKeyStrokes = 0;
            int sumOriginalSeparators = 0;
            int sumTranslationSeparators = 0;

			foreach (var segment in pSegmentList)
            { 
                sumOriginalSeparators += segment.mSourceWordList.Sum(word => word.IsLinked() ? word.pSeparator.Length : 0);
                foreach (var targetWord in segment.mTargetWordList)
                {
                    if (targetWord.IsLinked())
                    {
                        sumTranslationSeparators += targetWord.pSeparator.Length;
                        if (Math.Abs(targetWord.pWord.Length - targetWord.pLink.pWord.Length) <= 10)
                            rawKeyStrokes += GetKeyStrokesCount(targetWord.pWord);
                    }
                }
            }
            rawKeyStrokes += Math.Min(sumOriginalSeparators, sumTranslationSeparators);
			return rawKeyStrokes;
		}

        /// <summary>
        /// Diffs target against source, so DELETE marks characters found only in the typed text and
        /// INSERT marks characters found only in the source. Output items carry either typed
        /// characters or placeholder characters standing in for missing source characters.
        /// </summary>
        private List<CDiffItem> ProcessDiff(string source, string target)
        {
			DiffMatchPatch.diff_match_patch diff = new DiffMatchPatch.diff_match_patch();
            var list = diff.diff_main(target, source);
            List<CDiffItem> resultList = new List<CDiffItem>();

            for (int i = 0; i < list.Count; i++)
            {
            	var item = list[i];
                switch (item.operation)
                {
                    case DiffMatchPatch.Operation.DELETE:
                        {
                            // A DELETE directly followed by an INSERT is treated as a replacement.
                            // The overlapping length becomes a mismatch, and any leftover becomes
                            // placeholders or extra typed characters. DELETE "ab" then INSERT
                            // "xyz" give mismatch "ab" plus one placeholder.
                            if (i < list.Count - 1 && list[i + 1].operation == DiffMatchPatch.Operation.INSERT)
                            {
                                var txt = list[i + 1].text;

                                int minLen = Math.Min(item.text.Length, txt.Length);
                                resultList.Add(new CDiffItem(item.text.Substring(0, minLen), EDiffType.Mismatch));

                                if (item.text.Length < txt.Length)
                                {
                                    resultList.Add(new CDiffItem(new string(CConstant.kSourceWordMisingChar, txt.Length - minLen), EDiffType.Insert));
                                }
                                else if (item.text.Length > txt.Length)
                                {
                                    resultList.Add(new CDiffItem(item.text.Substring(minLen), EDiffType.Delete));
                                }

                                // Skips the INSERT already consumed above.
                                i++;
                            }
                            else
                            {
                                resultList.Add(new CDiffItem(item.text, EDiffType.Delete));
                            }                            
                            break;
                        }
                    case DiffMatchPatch.Operation.INSERT:
                        {
                            // Source characters absent from the target appear as the same number
                            // of placeholder characters.
                            resultList.Add(new CDiffItem(new string(CConstant.kSourceWordMisingChar, item.text.Length), EDiffType.Insert));
                            break;
                        }

                    case DiffMatchPatch.Operation.EQUAL:
                        {
                            resultList.Add(new CDiffItem(item.text, EDiffType.Equal));
                            break;
                        }
                }
            }

            return resultList;
        }

        #endregion
    }
}
