/*
 * Finds and records alignment errors inside one aligned span of a text segment's source and target
 * word lists. DoCrossCheck runs several passes over the span: merged or split words, runs of
 * missing source words, runs of superfluous target words, swapped pairs, and word or separator
 * mismatches. Each pass adds error objects to the segment's pErrorList. Each error marks its words
 * and their linked partners as checked through SetCheckedWords, so a later pass skips them. The
 * passes therefore depend on the order they run in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CytaRen.CompareEngine
{
	/// <summary>
	/// Covers pSourceLength source words from pSourceStart and pTargetLength target words from
	/// pTargetStart, both indexes into the word lists owned by pTextSegment.
	/// </summary>
	public class CSubsegment
	{
		/// <summary>
		/// Shorthand for a span with the same length on both sides, flagged as perfectly synced.
		/// </summary>
		public CSubsegment( CTextSegment textSegment, int sourceStart, int targetStart, int length )
			: this(textSegment, sourceStart, targetStart, length, length)
		{
			
		}

		

		public CSubsegment(CTextSegment textSegment, 
					int sourceStart, 
					int targetStart, 
					int sourceLength, 
					int targetLength,
					bool perfectSynced = true)
		{
			pSourceStart = sourceStart;
			pTargetStart = targetStart;
			pSourceLength = sourceLength;
			pTargetLength = targetLength;
			pPerfectSynced = perfectSynced;
			
			pTextSegment = textSegment;
		}

		/// <summary>
		/// The two space passes always run, and the four flags only switch the later passes on or
		/// off. Every pass skips words already marked checked, so a word reported once is never
		/// reported again.
		/// </summary>
		public void DoCrossCheck(bool checkSourceMissing,
								bool checkTargetSuperfluous,
								bool checkSwapped,
								bool checkMismatched)
		{
			var sourceWordList = pTextSegment.mSourceWordList;
			var targetWordList = pTextSegment.mTargetWordList;

			for (var i = pSourceStart; i < pSourceStart + pSourceLength; ++i)
			{
				var word = sourceWordList[i];
				// The next word is taken from the whole list, so it may lie just past the end of
				// the span.
				var nextWord = i + 1 < sourceWordList.Count ? sourceWordList[i + 1] : null;
				if (sourceWordList[i].pCheckedWord == false
					&& word.pSyncType == ESyncType.Similar
					&& nextWord != null)
				{
					var sourceWord1 = word.pWord;
					var sourceWord2 = nextWord.pWord;
					var linkedWord = word.pLink.pWord;
					// Example: source "note" at i and "book" at i+1, where "note" links to target
					// "notebook". The words join to "notebook", so one error is added with source
					// index i and the target index of the link, and i+1 is skipped.
					if (sourceWord1  + sourceWord2 == linkedWord)
					{
						nextWord.ResetWordSync();
						SetCheckedWords(sourceWordList, i, i + 1);
						pTextSegment.pErrorList.Add(new CMissingSpaceError(i, word.pLink.pIndex, pTextSegment));
						++i;
					}
				}
			}

			for (var i = pTargetStart; i < pTargetStart + pTargetLength; ++i )
			{
				var word = targetWordList[i];
				var nextWord = i + 1 < targetWordList.Count ? targetWordList[i + 1] : null;
				if (targetWordList[i].pCheckedWord == false
					&& word.pSyncType == ESyncType.Similar
					&& nextWord != null)
				{
					var word1 = word.pWord;
					var word2 = nextWord.pWord;
					var linkedWord = word.pLink.pWord;
					// Same check in the other direction: two target words that join to the source
					// word linked to the first one.
					if (word1 + word2 == linkedWord)
					{
						nextWord.ResetWordSync();
						SetCheckedWords(targetWordList, i, i + 1);
						pTextSegment.pErrorList.Add(new CSuperfluousSpaceError(word.pLink.pIndex, i, pTextSegment));
						++i;
					}
				}
			}

			if (checkSourceMissing)
			{
				
				// Collects runs of unchecked, unlinked source words. Checked words neither start
				// nor end a run, so a reported range can contain some.
				var missingStart = -1;
				for (var i = pSourceStart; i < pSourceStart + pSourceLength; ++i)
				{
					if (sourceWordList[i].pCheckedWord == false)
					{
						if (sourceWordList[i].IsLinked() == false && missingStart == -1)
						{
							missingStart = i;
						}
						else if (sourceWordList[i].IsLinked() && missingStart != -1)
						{
							SetCheckedWords(sourceWordList, missingStart, i - 1);
							// Example: unlinked words at 3 and 4 followed by a linked word at 5
							// give one error covering 3..4.
							pTextSegment.pErrorList.Add(new CSourceWordMisingError(missingStart, i - 1, pTextSegment));
							missingStart = -1;
						}
					}
				}
				// Closes a run that reaches the end of the span.
				if (missingStart != -1)
				{
					SetCheckedWords(sourceWordList, missingStart, pSourceStart + pSourceLength - 1);
					pTextSegment.pErrorList.Add(new CSourceWordMisingError(missingStart, pSourceStart + pSourceLength - 1, pTextSegment));
				}
			}

			if (checkTargetSuperfluous)
			{
				var superfluousStart = -1;
				for (var i = pTargetStart; i < pTargetStart + pTargetLength; ++i)
				{
					if (targetWordList[i].pCheckedWord == false)
					{
						if (targetWordList[i].IsLinked() == false && superfluousStart == -1)
						{
							superfluousStart = i;
						}
						else if (targetWordList[i].IsLinked() && superfluousStart != -1)
						{
							SetCheckedWords(targetWordList, superfluousStart, i - 1);
							pTextSegment.pErrorList.Add(new CTargetWordSuperfluousError(superfluousStart, i - 1, pTextSegment));
							superfluousStart = -1;
						}
					}
				}
				if (superfluousStart != -1)
				{
					SetCheckedWords(targetWordList, superfluousStart, pTargetStart + pTargetLength - 1);
					pTextSegment.pErrorList.Add(new CTargetWordSuperfluousError(superfluousStart, pTargetStart + pTargetLength - 1, pTextSegment));
				}
			}

			if (checkSwapped)
			{
				for (var i = pSourceStart; i < pSourceStart + pSourceLength; ++i)
				{
					// A crossed word is reported together with its right neighbour, and that
					// neighbour is skipped.
					if (sourceWordList[i].pCheckedWord == false && sourceWordList[i].IsCross())
					{
						SetCheckedWords(sourceWordList, i, i + 1);
						pTextSegment.pErrorList.Add(new CSwappedWordsError(i, i + 1, pTextSegment));
						++i;
					}
				}
			}


			if (checkMismatched)
			{
				for (var i = pSourceStart; i < pSourceStart + pSourceLength; ++i)
				{
					if (sourceWordList[i].pCheckedWord == false)
					{
						var sourceWord = pTextSegment.mSourceWordList[i];
						if (sourceWord.IsLinked()
								&& sourceWord.IsCross() == false)
						{
							var wordMismatch = (sourceWord.pWord.Equals(sourceWord.pLink.pWord) == false);
							var separatorMismatch = (sourceWord.pSeparator.Equals(sourceWord.pLink.pSeparator) == false);

							if (i + 1 < pSourceStart + pSourceLength
								&& pTextSegment.mSourceWordList[i + 1].IsLinked()
								)
							{
								var nextSourceWord = pTextSegment.mSourceWordList[i + 1];
								var sourceString = sourceWord.pWord + nextSourceWord.pWord;
								var targetString = sourceWord.pLink.pWord + nextSourceWord.pLink.pWord;

								// Example: source "ab","cd" linked to target "a","bcd". Both pairs
								// join to "abcd", and "ab" without its last character equals "a",
								// so one error with both flags set is added. i+1 is skipped even
								// though only i is marked.
								if (sourceWord.IsPerfectLinked() == false
									&& nextSourceWord.IsLinked() && nextSourceWord.IsCross() == false
									&& sourceString == targetString
									&& HelpUtils.IsMisplacedSeparator(sourceWord.pWord,
														nextSourceWord.pWord,
														sourceWord.pLink.pWord,
														nextSourceWord.pLink.pWord)
									)
								{
									SetCheckedWords(sourceWordList, i, i);
									pTextSegment.pErrorList.Add(new CWordMismatchError(i, pTextSegment, true, true));
									++i;
									continue;
								}
							}

							if (wordMismatch)
							{
								SetCheckedWords(sourceWordList, i, i);
								pTextSegment.pErrorList.Add(new CWordMismatchError(i, pTextSegment, wordMismatch, separatorMismatch));
							}
							else if (separatorMismatch)
							{
								// A mismatch in the separator alone is reported only when all of
								// the checks below pass.
								var nextSyncWord = HelpUtils.FindNearestSyncWord(pTextSegment.mSourceWordList, sourceWord.pIndex + 1, EDirection.Right);
								if (sourceWord.pIndex + 1 >= pTextSegment.mSourceWordList.Count
									|| pTextSegment.mSourceWordList[sourceWord.pIndex + 1].IsLinked())
								{
									var sourceCount = pTextSegment.mSourceWordList.Count;
									var targetCount = pTextSegment.mTargetWordList.Count;
									// Skips the word when exactly one of it and its link is the
									// last word of its list.
									if (!(sourceWord.pIndex == sourceCount - 1
										&& sourceWord.pLink.pIndex < targetCount - 1)
										&& !(sourceWord.pIndex < sourceCount - 1
										&& sourceWord.pLink.pIndex == targetCount - 1))
									{
										// Skips the last source word when its link's separator
										// equals its own separator plus a trailing space.
										if (!(pTextSegment.mSourceWordList.Last() == sourceWord
											&& sourceWord.pSeparator + ' ' == sourceWord.pLink.pSeparator))
										{
											// Requires either no synced word to the right, or one
											// that comes directly next in both the source and the
											// target list.
											if (nextSyncWord == null
												|| (sourceWord.pLink.pIndex + 1 == nextSyncWord.pLink.pIndex
													&& sourceWord.pIndex + 1 == nextSyncWord.pIndex
													))
											{
												SetCheckedWords(sourceWordList, i, i);
												pTextSegment.pErrorList.Add(new CWordMismatchError(i, pTextSegment, wordMismatch, separatorMismatch));
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		public int GetSourceUnlinkedCount()
		{
			// Counts over the whole segment list, not just this span.
			return pTextSegment.mSourceWordList.Sum(w => w.IsLinked() ? 0 : 1);
		}

		public int GetTargetUnlinkedCount()
		{
			return pTextSegment.mTargetWordList.Sum(w => w.IsLinked() ? 0 : 1);
		}

		
		public static void SetCheckedWords(List<CWord> wordList, int start, int end)
		{
			// The range is inclusive and clamped to the list, and start > end marks nothing.
			// Linked partners are marked too, so the other side's passes skip them.
			for (var i = start; i <= end && i < wordList.Count; ++i)
			{
				wordList[i].pCheckedWord = true;
				if (wordList[i].IsLinked())
				{
					wordList[i].pLink.pCheckedWord = true;
				}
			}
		}

		/// <summary>
		/// Set only by the constructor.
		/// </summary>
		public bool pPerfectSynced
		{
			get;
			private set;
		}

		public int pSourceStart
		{
			get;
			set;
		}

		public int pTargetStart
		{
			get;
			set;
		}

		public int pSourceLength
		{
			get;
			set;
		}

		public int pTargetLength
		{
			get;
			set;
		}

		public CTextSegment pTextSegment
		{
			get;
			private set;
		}
	}
}
