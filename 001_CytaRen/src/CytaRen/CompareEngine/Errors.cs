/*
 * Defines the error kinds a text segment can report when its source words are compared with the
 * typed target words. Each kind holds the owning CTextSegment and word indexes into its source or
 * target word list. Every kind can paint itself into the source and target RichTextBoxes at the
 * segment's pOffset, or into a per-character formatting table and report rows at the segment's
 * pRTFOffset. It can also return a report string, a start position, a count under the chosen
 * counting style, and a priority. Source words reach their typed counterparts through pLink, so
 * painting the typed side needs those links to exist. CompareErrors orders errors by priority,
 * lowest first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CytaRen.RTB;

namespace CytaRen.CompareEngine
{
    /// <summary>
    /// Base for all error kinds; mTextSegment is set by each subclass constructor and read by every
    /// method.
    /// </summary>
    public abstract class CError
    {
        protected CTextSegment mTextSegment;

        public abstract void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB);
        public abstract void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting);

    /// <summary>
    /// Retrieves error string for error report.
    /// </summary>
    /// <returns> Error string. </returns>
        public abstract string GetErrorString();
        /// <summary>
        /// Each kind picks which of its words gives this position.
        /// </summary>
        public abstract int GetErrorStart();
		public abstract int GetPriority();

    	public abstract int GetErrorCount(EErrorCounting countingType);

        /// <summary>
        /// Comparison usable with List.Sort: lower priority sorts first, so a word mismatch (0)
        /// comes before a missing run (3) and superfluous words (4).
        /// </summary>
        public static int CompareErrors(CError err, CError err2)
        {
            return err.GetPriority() - err2.GetPriority();
        }

        /// <summary>
        /// Adds one to the error count of the report row holding each given formatting-table
        /// position. Positions with no matching row are skipped, and a position passed twice is
        /// counted twice.
        /// </summary>
        protected static void FillErrorStarts(List<CReportRow> reportLines, params int[] starts)
        {
            foreach (var i in starts)
            {
                var pair = CVisualizer.GetRowByIndex(reportLines, i);                    
                if (pair.Key != null)                
                    pair.Key.pErrorCount += 1;                
            }
        }
    }

    /// <summary>
    /// One source word whose linked target word differs in its text, its separator, or both, as
    /// told by the two flags.
    /// </summary>
    public class CWordMismatchError : CError
    {
        public int mSourceIndex;

        public bool pWordMismatch;
        public bool pSeparatorMismatch;

        /// <summary>
        /// CMissingSpaceError and CSuperfluousSpaceError use the same value 1, so all three kinds
        /// share one formatting style.
        /// </summary>
        public static int kWordMismatchFmtIndex = 1;

        public CWordMismatchError(int sourceIndex, CTextSegment segment, bool wordMismatch, bool separatorMismatch) : base()
        {
            mSourceIndex = sourceIndex;
            mTextSegment = segment;
            pSeparatorMismatch = separatorMismatch;
            pWordMismatch = wordMismatch;
        }

    	/// <summary>
    	/// Paints the source word in the source box and its linked target word in the target box.
    	/// Both use the segment's plain offset because word positions are relative to the segment.
    	/// </summary>
    	public override void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            int rtbOffset = mTextSegment.pOffset;
            var sourceWord = mTextSegment.mSourceWordList[mSourceIndex];

			if (sourceRTB != null)
            {
				if (pSeparatorMismatch)
                    sourceWord.HighlightSeparator(sourceRTB, rtbOffset, CConstant.kWordMismatchColor);
				if (pWordMismatch)
                    sourceWord.Highlight(sourceRTB, rtbOffset, CConstant.kWordMismatchColor);
			}

            // Target painting goes through pLink, so the flagged source word needs a linked typed
            // word.
            if (targetRTB != null)
            {
				if (pSeparatorMismatch)
                    sourceWord.pLink.HighlightSeparator(targetRTB, rtbOffset, CConstant.kWordMismatchColor);
				if (pWordMismatch)
                    sourceWord.pLink.Highlight(targetRTB, rtbOffset, CConstant.kWordMismatchColor);
            }
        }

        /// <summary>
        /// Only the typed side is marked in the formatting table; one error start is recorded at
        /// the linked word's position.
        /// </summary>
        public override void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting)
        {
            var word = mTextSegment.mSourceWordList[mSourceIndex];

            if (pSeparatorMismatch)
				word.pLink.HighlightSeparator(formattingTable, mTextSegment.pRTFOffset, kWordMismatchFmtIndex);
                
			if (pWordMismatch)
				word.pLink.Highlight(formattingTable, mTextSegment.pRTFOffset, kWordMismatchFmtIndex);

            var starts = new int[]
                             {
                                 mTextSegment.pRTFOffset + word.pLink.pTextPosition
                             };
            FillErrorStarts(reportLines, starts);
        }

        /// <summary>
        /// Report text is the word with its neighbours for context. For words "a b c", index 1
        /// gives "a b c" and index 0 gives "a b"; Trim drops the trailing space when there is no
        /// next word.
        /// </summary>
        public override string GetErrorString()
        {
            var word = mTextSegment.mSourceWordList[mSourceIndex];
			var sb = new System.Text.StringBuilder();
			if (mSourceIndex > 0)
                sb.Append(mTextSegment.mSourceWordList[mSourceIndex - 1].pWord + " ");
            sb.Append(word.pWord + " ");
            if (mSourceIndex + 1 < mTextSegment.mSourceWordList.Count)
                sb.Append(mTextSegment.mSourceWordList[mSourceIndex + 1].pWord);
            return sb.ToString().Trim();
        }


        /// <summary>
        /// Position within the source word list, relative to the segment rather than the box.
        /// </summary>
        public override int GetErrorStart()
        {
            var word = mTextSegment.mSourceWordList[mSourceIndex];           

            return word.pTextPosition;
        }

    	public override int GetErrorCount(EErrorCounting countingType)
    	{
			return 1;
    	}

		public override int GetPriority()
    	{
			return 0;
    	}
    }

    /// <summary>
    /// A run of consecutive source words, mStartIndex through mEndIndex, that has no counterpart in
    /// the typed text.
    /// </summary>
    public class CSourceWordMisingError : CError
    {
        public int mStartIndex;
        public int mEndIndex;

        public static int kSourceWordMissingFmtIndex = 2;
       

        public CSourceWordMisingError(int startIndex, int endIndex, CTextSegment segment) : base()
        {
            mStartIndex = startIndex;
            mEndIndex = endIndex;
            mTextSegment = segment;
        }

        /// <summary>
        /// The source box gets the whole missing run; the target box only gets markers at the run's
        /// edges.
        /// </summary>
        public override void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            int rtbOffset = mTextSegment.pOffset;
            var firstWord = mTextSegment.mSourceWordList[mStartIndex];
            var lastWord = mTextSegment.mSourceWordList[mEndIndex];

            if (sourceRTB != null)
            {
                sourceRTB.SelectionStart = firstWord.pTextPosition + rtbOffset;
                // The selection runs from the first word's start through the last word's
                // separator. With the first word at 4 and the last at 10 as "cat" plus one space,
                // the length is 6 + 3 + 1 = 10 characters.
                sourceRTB.SelectionLength = (lastWord.pTextPosition - firstWord.pTextPosition) + lastWord.pWord.Length + lastWord.pSeparator.Length;
                sourceRTB.SelectionBackColor = CConstant.kSourceWordMisingColor;                
            }

            if (targetRTB != null)
            {
				// The typed side has no characters for the missing words, so the gap is marked
				// around the nearest source words that have a typed counterpart.
				var leftNearWord = HelpUtils.FindNearestSyncWord(mTextSegment.mSourceWordList, firstWord.pIndex, EDirection.Left);
				if (leftNearWord != null)
				{
				    leftNearWord.pLink.HighlightLastChar(targetRTB, rtbOffset, CConstant.kSourceWordMisingColor);
				    // Selecting the one character right after the left neighbour and setting
				    // SelectedText replaces that character with the marker. The box keeps its
				    // length, so later positions stay valid.
				    targetRTB.SelectionStart = (leftNearWord.pLink.pTextPosition + leftNearWord.pLink.pWord.Length) + rtbOffset;
				    targetRTB.SelectionLength = 1; 
				    targetRTB.SelectedText = CConstant.kSourceWordMisingChar.ToString();
				}

				var rightNearWord = HelpUtils.FindNearestSyncWord(mTextSegment.mSourceWordList, lastWord.pIndex, EDirection.Right);
				if (rightNearWord != null)
					rightNearWord.pLink.HighlightFirstChar(targetRTB, rtbOffset, CConstant.kSourceWordMisingColor);
            }       
        }

        public override void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting)
        {
            int rtfOffset = mTextSegment.pRTFOffset;
            var firstWord = mTextSegment.mSourceWordList[mStartIndex];
            var lastWord = mTextSegment.mSourceWordList[mEndIndex];

			var leftNearWord = HelpUtils.FindNearestSyncWord(mTextSegment.mSourceWordList, firstWord.pIndex, EDirection.Left);
			
            if (leftNearWord != null)
            {
			    leftNearWord.pLink.HighlightLastChar(formattingTable, mTextSegment.pRTFOffset, kSourceWordMissingFmtIndex); 
                
                // Position of the first character after the left neighbour's typed word, which is
                // its separator when it has one.
                int position = rtfOffset + leftNearWord.pLink.pTextPosition + leftNearWord.pLink.pWord.Length;
                var pair = CVisualizer.GetRowByIndex(reportLines, position);

                // The marker overwrites that character in the report line only when a separator is
                // present, and the formatting cells of the whole separator get the missing-word
                // style.
                if (pair.Key != null && leftNearWord.pLink.pSeparator.Length > 0)
                {
                    var arr = pair.Key.pLine.ToCharArray();
                    arr[pair.Value] = CConstant.kSourceWordMisingChar;
                    pair.Key.pLine = new string(arr);
                    for (int i = 0; i < leftNearWord.pLink.pSeparator.Length; i++)
                        formattingTable[position + i] = kSourceWordMissingFmtIndex;
                }

                // The error start is recorded even when no marker was written.
                FillErrorStarts(reportLines, position);        
            } 
                    
            var rightNearWord = HelpUtils.FindNearestSyncWord(mTextSegment.mSourceWordList, lastWord.pIndex, EDirection.Right);

			if (rightNearWord != null)
				rightNearWord.pLink.HighlightFirstChar(formattingTable, mTextSegment.pRTFOffset, kSourceWordMissingFmtIndex);
        }

        public override string GetErrorString()
        {
            var sb = new System.Text.StringBuilder();            
            for (int i = mStartIndex; i <= mEndIndex; i++)
                sb.Append(mTextSegment.mSourceWordList[i].pWord + " ");
            return sb.ToString().Trim();
        }


        /// <summary>
        /// Returns a typed-side position: the left synced neighbour's linked word, else the right
        /// one's, else -1 when neither side has a synced word.
        /// </summary>
        public override int GetErrorStart()
        {
            var firstWord = mTextSegment.mSourceWordList[mStartIndex];
            var lastWord = mTextSegment.mSourceWordList[mEndIndex];

			var leftNearWord = HelpUtils.FindNearestSyncWord(mTextSegment.mSourceWordList, firstWord.pIndex, EDirection.Left);
            var rightNearWord = HelpUtils.FindNearestSyncWord(mTextSegment.mSourceWordList, lastWord.pIndex, EDirection.Right);
            
            if (leftNearWord != null)
                return leftNearWord.pLink.pTextPosition;
            else if (rightNearWord != null)
                return rightNearWord.pLink.pTextPosition;
            return -1;
        }

		/// <summary>
		/// Separate counting gives one per missing word, so indexes 2 through 4 count 3; merged
		/// counting gives 1 for the whole run.
		/// </summary>
		public override int GetErrorCount(EErrorCounting countingType)
		{ 
            if (countingType == EErrorCounting.Separate)
                return Math.Abs(mEndIndex - mStartIndex) + 1;
	        else
                return 1;
		}

		public override int GetPriority()
    	{
			return 3;
    	}
	}

    /// <summary>
    /// A run of consecutive target words, mStartIndex through mEndIndex, that matches nothing in
    /// the source.
    /// </summary>
    public class CTargetWordSuperfluousError : CError
    {
        public int mStartIndex;
        public int mEndIndex;

        public static int kTargetWordSuperfluousFmtIndex = 3;

        public CTargetWordSuperfluousError(int startIndex, int endIndex, CTextSegment segment) : base()
        {
            mStartIndex = startIndex;
            mEndIndex = endIndex;
            mTextSegment = segment;
        }

        public override void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            int rtbOffset = mTextSegment.pOffset;
            var firstWord = mTextSegment.mTargetWordList[mStartIndex];
            var lastWord = mTextSegment.mTargetWordList[mEndIndex];

            if (sourceRTB != null)
            {               
                var leftNearWord = HelpUtils.FindNearWordInList(mTextSegment.mTargetWordList, firstWord.pIndex, EDirection.Left);
                if (leftNearWord != null)
                    leftNearWord.HighlightLastSeparatorChar(sourceRTB, rtbOffset, CConstant.kTargetWordSuspiciousColor);
             
                
                var rightNearWord = HelpUtils.FindNearWordInList(mTextSegment.mTargetWordList, lastWord.pIndex, EDirection.Right);
                if (rightNearWord != null)    
                    rightNearWord.HighlightFirstChar(sourceRTB, rtbOffset, CConstant.kTargetWordSuspiciousColor);
            }

            if (targetRTB != null)
            {
                // The whole extra run, from the first word to the last word's separator, gets the
                // background colour and a strikeout font built from the current selection font.
                targetRTB.SelectionStart = firstWord.pTextPosition + rtbOffset;
                targetRTB.SelectionLength = (lastWord.pTextPosition - firstWord.pTextPosition) + lastWord.pWord.Length + lastWord.pSeparator.Length;
                targetRTB.SelectionBackColor = CConstant.kTargetWordSuspiciousColor;
				targetRTB.SelectionFont = new Font(targetRTB.SelectionFont, FontStyle.Strikeout);                
            }
        }

        public override void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting)
        {
            int rtfOffset = mTextSegment.pRTFOffset;
            var firstWord = mTextSegment.mTargetWordList[mStartIndex];
            var lastWord = mTextSegment.mTargetWordList[mEndIndex];

            // Marks every cell of the run in the formatting table; cells past the table's end are
            // skipped.
            for (int i = 0; i < (lastWord.pTextPosition - firstWord.pTextPosition) + lastWord.pWord.Length + lastWord.pSeparator.Length; i++)
            {
                int pos = firstWord.pTextPosition + rtfOffset + i;
                if (pos < formattingTable.Length)
                formattingTable[pos] = kTargetWordSuperfluousFmtIndex;
            }

			var indexList = new List<int>();
            
			// Separate counting records one error start per extra word, merged counting a single
			// start at the first word, matching GetErrorCount.
			if (errorCounting == EErrorCounting.Separate)
				for (int i = mStartIndex; i <= mEndIndex; i++)
            		indexList.Add(mTextSegment.pRTFOffset + mTextSegment.mTargetWordList[i].pTextPosition);			
			else
				indexList.Add(mTextSegment.pRTFOffset + firstWord.pTextPosition);			

            FillErrorStarts(reportLines, indexList.ToArray());
        }

        public override string GetErrorString()
        {
            return null;
        }

        /// <summary>
        /// Position within the target word list, relative to the segment.
        /// </summary>
        public override int GetErrorStart()
        {
            var firstWord = mTextSegment.mTargetWordList[mStartIndex];
            return firstWord.pTextPosition;
        }

		public override int GetErrorCount(EErrorCounting countingType)
		{
            // Counted like missing words: one per extra word when separate, else one per run.
            if (countingType == EErrorCounting.Separate)
                return mEndIndex - mStartIndex + 1;
            return 1;
		}

		/// <summary>
		/// The highest priority of all kinds, so superfluous words sort last in CompareErrors.
		/// </summary>
		public override int GetPriority()
    	{
			return 4;
    	}
    }

    /// <summary>
    /// Two source words, by index, shown with the swap colour and marker in both boxes.
    /// </summary>
    public class CSwappedWordsError : CError
    {
        public int mSourceWord;
        public int mSourceWord2;

        public static int kSwappedWordsFmtIndex = 4;

        public CSwappedWordsError(int sourceWord, int sourceWord2, CTextSegment segment) : base()
        {
            mSourceWord = sourceWord;
            mSourceWord2 = sourceWord2;
            mTextSegment = segment;
        }

        public override void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            int rtbOffset = mTextSegment.pOffset;
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];
            var secondWord = mTextSegment.mSourceWordList[mSourceWord2];

			if (sourceRTB != null)
            {
                firstWord.Highlight(sourceRTB, rtbOffset, CConstant.kSwappedWordColor);
                secondWord.Highlight(sourceRTB, rtbOffset, CConstant.kSwappedWordColor);
                // Overwrites the last character of the first word's string form with the swap
                // marker. The selection replaces one character, so the text length is unchanged.
                sourceRTB.SelectionStart = firstWord.pTextPosition + firstWord.ToString().Length + rtbOffset - 1;
                sourceRTB.SelectionLength = 1;
                sourceRTB.SelectedText = CConstant.kSwappedWordChar.ToString();
            }

            if (targetRTB != null)
            {
                firstWord.pLink.Highlight(targetRTB, rtbOffset, CConstant.kSwappedWordColor);
                secondWord.pLink.Highlight(targetRTB, rtbOffset, CConstant.kSwappedWordColor);
                // In the target box, the marker goes at the end of the second source word's typed
                // counterpart.
                targetRTB.SelectionStart = secondWord.pLink.pTextPosition + secondWord.pLink.ToString().Length + rtbOffset - 1;
                targetRTB.SelectionLength = 1; 
                targetRTB.SelectedText = CConstant.kSwappedWordChar.ToString();
            }
        }

        public override void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting)
        {
            int rtfOffset = mTextSegment.pRTFOffset;
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];
            var secondWord = mTextSegment.mSourceWordList[mSourceWord2];

            secondWord.pLink.Highlight(formattingTable, rtfOffset, kSwappedWordsFmtIndex);
            firstWord.pLink.Highlight(formattingTable, rtfOffset, kSwappedWordsFmtIndex);

            // The report marker replaces the character right after the second word's typed
            // counterpart, and the same position is recorded as the error start.
            var pair = CVisualizer.GetRowByIndex(reportLines, rtfOffset + secondWord.pLink.pTextPosition + secondWord.pLink.pWord.Length);
            if (pair.Key != null)
            {
                var arr = pair.Key.pLine.ToCharArray();
                arr[pair.Value] = CConstant.kSwappedWordChar;
                pair.Key.pLine = new string(arr);
            }              

            FillErrorStarts(reportLines, rtfOffset + secondWord.pLink.pTextPosition + secondWord.pLink.pWord.Length);
        }

        public override string GetErrorString()
        {
            return mTextSegment.mSourceWordList[mSourceWord].pWord + " " + mTextSegment.mSourceWordList[mSourceWord2];
        }


        /// <summary>
        /// The start is taken from the second source word, not the first.
        /// </summary>
        public override int GetErrorStart()
        {
            var secondWord = mTextSegment.mSourceWordList[mSourceWord2];
            return secondWord.pTextPosition;
        }

		public override int GetErrorCount(EErrorCounting countingType)
		{ 
            return 1;
		}
		
		public override int GetPriority()
    	{
			return 2;
    	}
    }


    /// <summary>
    /// Two adjacent source words, mSourceWord and the one after it, both highlighted in the source
    /// box; only the first word's typed counterpart is marked on the target side.
    /// </summary>
    public class CMissingSpaceError : CError
    {
        public int mSourceWord;
        public int mTargetWord;

        public static int kMissingSpaceErrorFmtIndex = 1;

        public CMissingSpaceError(int sourceWord, int targetWord, CTextSegment segment) : base()
        {
            mSourceWord = sourceWord;
            mTargetWord = targetWord;
            mTextSegment = segment;
        }

        public override void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            int rtbOffset = mTextSegment.pOffset;
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];
            // Needs a following source word, so mSourceWord must not be the last index;
            // GetErrorString has the same need.
            var secondWord = mTextSegment.mSourceWordList[mSourceWord + 1];

            if (sourceRTB != null)
            {
                firstWord.Highlight(sourceRTB, rtbOffset, CConstant.kMissingSpaceColor);                
                secondWord.Highlight(sourceRTB, rtbOffset, CConstant.kMissingSpaceColor);
            }
            if (targetRTB != null)
            {
                firstWord.pLink.Highlight(targetRTB, rtbOffset, CConstant.kMissingSpaceColor);
            }

        }

        public override void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting)
        {
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];
            firstWord.pLink.Highlight(formattingTable, mTextSegment.pRTFOffset, kMissingSpaceErrorFmtIndex);
            FillErrorStarts(reportLines, mTextSegment.pRTFOffset + firstWord.pLink.pTextPosition);
        }

        public override string GetErrorString()
        {
            return mTextSegment.mSourceWordList[mSourceWord].pWord + " " + mTextSegment.mSourceWordList[mSourceWord + 1];
        }

        public override int GetErrorStart()
        {
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];

            return firstWord.pTextPosition;
        }
        
        public override int GetErrorCount(EErrorCounting countingType)
        { 
            return 1;
        }
        
        public override int GetPriority()
    	{
			return 2;
    	}
    }

    /// <summary>
    /// A source word whose typed counterpart has its separator highlighted; only the separator
    /// after that typed word is marked.
    /// </summary>
    public class CSuperfluousSpaceError : CError
    {
        public int mSourceWord;
        public int mTargetWord;

        public static int kMissingSpaceErrorFmtIndex = 1;

        public CSuperfluousSpaceError(int sourceWord, int targetWord, CTextSegment segment) : base()
        {
            mSourceWord = sourceWord;
            mTargetWord = targetWord;
            mTextSegment = segment;
        }

        /// <summary>
        /// Nothing is painted in the source box for this kind.
        /// </summary>
        public override void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            int rtbOffset = mTextSegment.pOffset;
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];
            
            if (targetRTB != null)
            {
               firstWord.pLink.HighlightSeparator(targetRTB, rtbOffset, CConstant.kMissingSpaceColor);
            }

        }

        public override void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting)
        {
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];
            firstWord.pLink.HighlightSeparator(formattingTable, mTextSegment.pRTFOffset, kMissingSpaceErrorFmtIndex);
            FillErrorStarts(reportLines, mTextSegment.pRTFOffset + firstWord.pLink.pTextPosition);
        }

        public override string GetErrorString()
        {
            return mTextSegment.mSourceWordList[mSourceWord].pWord + " " + mTextSegment.mSourceWordList[mSourceWord + 1];
        }

        public override int GetErrorStart()
        {
            var firstWord = mTextSegment.mSourceWordList[mSourceWord];

            return firstWord.pTextPosition;
        }

		public override int GetErrorCount(EErrorCounting countingType)
		{ 
			return 1;
		}

		public override int GetPriority()
    	{
			return 2;
    	}
    }

    /// <summary>
    /// Marks words two apart in both lists: source i and i + 2, and target j and j + 2. The word
    /// between each pair is not highlighted.
    /// </summary>
    public class CDoubleSwappedError : CError
    {
        public int mSourceWord;
        public int mTargetWord;

        public static int kDoubleSwappedWordsFmtIndex = 4;

        public CDoubleSwappedError(int sourceWord, int targetWord, CTextSegment segment) : base()
        {
            mSourceWord = sourceWord;
            mTargetWord = targetWord;
            mTextSegment = segment;
        }

        public override void HighlightInRTB(RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            int rtbOffset = mTextSegment.pOffset;
            var firstSourceWord = mTextSegment.mSourceWordList[mSourceWord];
            var secondSourceWord = mTextSegment.mSourceWordList[mSourceWord + 2];
            var firstTargetWord = mTextSegment.mTargetWordList[mTargetWord];
            var secondTargetWord = mTextSegment.mTargetWordList[mTargetWord + 2];

            if (sourceRTB != null)
            {
                firstSourceWord.Highlight(sourceRTB, rtbOffset, CConstant.kDoubleSwappedWordColor);
                secondSourceWord.Highlight(sourceRTB, rtbOffset, CConstant.kDoubleSwappedWordColor);
            }
            if (targetRTB != null)
            {
                firstTargetWord.Highlight(targetRTB, rtbOffset, CConstant.kDoubleSwappedWordColor);
                secondTargetWord.Highlight(targetRTB, rtbOffset, CConstant.kDoubleSwappedWordColor);
            }
        }

        /// <summary>
        /// Unlike most kinds, the typed words here are read straight from the target list rather
        /// than through source links.
        /// </summary>
        public override void HighlightInHTML(int[] formattingTable, List<CReportRow> reportLines, EErrorCounting errorCounting)
        {
            var firstWord = mTextSegment.mTargetWordList[mTargetWord];
            var secondWord = mTextSegment.mTargetWordList[mTargetWord + 2];

            firstWord.Highlight(formattingTable, mTextSegment.pRTFOffset, kDoubleSwappedWordsFmtIndex);
            secondWord.Highlight(formattingTable, mTextSegment.pRTFOffset, kDoubleSwappedWordsFmtIndex);

            // The error start is the second typed word's position.
            FillErrorStarts(reportLines, mTextSegment.pRTFOffset + secondWord.pTextPosition);
        }

        /// <summary>
        /// Joins the three source words from i to i + 2 with no separator between them.
        /// </summary>
        public override string GetErrorString()
        {
            var swl = mTextSegment.mSourceWordList;
            return swl[mSourceWord].pWord + swl[mSourceWord + 1].pWord + swl[mSourceWord + 2].pWord;
        }

        public override int GetErrorStart()
        {
			var swl = mTextSegment.mSourceWordList;
            return swl[mSourceWord].pTextPosition;
        }

		public override int GetErrorCount(EErrorCounting countingType)
		{ 
            return 1;
		}

		/// <summary>
		/// Shares priority 2 with the swap and space kinds, so these sort between mismatches and
		/// missing runs.
		/// </summary>
		public override int GetPriority()
    	{
			return 2;
    	}
    }
}
