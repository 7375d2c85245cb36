// ---------------------------------------------------------------------------
#pragma warning disable 0675, 0649
// ---------------------------------------------------------------------------
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using my.utils;
using SLF;
using SLF.Algorithm;
// ---------------------------------------------------------------------------

namespace CytaRen.CompareEngine
{
    // ---------------------------------------------------------------------------

    /// <summary>
    /// Zero-level object represents part of document with same formating between
    /// ComboBoxes. Every CTextSegment object contains source and target Words
    /// and devided by corresponding Subsegments.
    /// </summary>
    public class CTextSegment
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CTextSegment()
        {
            // Create error list
            pErrorList = new List<CError>();
        }


        /// <summary>
        /// Constructor. Create <see cref="CTextSegment"/> from text and insert into controls at
        /// specific offset and formatting. Between controls, text is expected to be formatted
        /// the same way.
        /// </summary>
        /// <param name="source">Source text in Source <see cref="RichTextBox"/></param>
        /// <param name="target">Target text in Target <see cref="RichTextBox"/></param>
        /// <param name="offset">Start index of text in corresponding <see cref="RichTextBox"/>.</param>
        /// <param name="RTFOffset">RTF (including hidden text) length of text from 0 in Source <see cref="RichTextBox"/> to offset.</param>
        public CTextSegment(string source, string target, int offset, int RTFOffset)
            : this()
        {
            pOffset = offset;
            pRTFOffset = RTFOffset;

            this.ProcessTexts(source, target);
        }


        /// <summary>
        /// Splits text into words. Each word holds its text, the separator run after it, the offset
        /// of its first character and its position in the list. Example: "  ab cd" gives ("", "  ",
        /// 0, 0), ("ab", " ", 2, 1) and ("cd", "", 5, 2).
        /// </summary>
        public static List<CWord> ParseText(string text)
        {
            var wordList = new List<CWord>();

            int _globalStartIndex = 0;
            int _startIndex = 0;
            string _wordPart1 = "";
            StringBuilder _sb = new StringBuilder();
            ETokenType _tokenType = ETokenType.Text;

            // Check and correct possible word separators at the begin of segment
            if (text.Length > 0 && CConstant.pWordSeparators.Contains(text[0]))
            {
                // Leading separators get a word of their own with empty text, because the main
                // loop only emits a word once it has non-empty text. When a word follows, the main
                // loop reads them again but emits nothing for them, since _wordPart1 is still
                // empty.
                for (int _i = 0; _i < text.Length; ++_i)
                {
                    if (CConstant.pWordSeparators.Contains(text[_i]))
                    {
                        _sb.Append(text[_i]);
                    }
                    else
                    {
                        if (_sb.Length > 0)
                        {
                            wordList.Add(new CWord("", _sb.ToString(), 0, 0));
                        }
                        _sb = new StringBuilder();
                        break;
                    }
                }
            }

            // Parse
            for (int _i = 0; _i < text.Length; ++_i)
            {
                // _tokenType starts as Text, so text that begins with a word simply accumulates,
                // while a leading separator switches the type at once.
                var _tokenTypeNew = CConstant.pWordSeparators.Contains(text[_i]) ?
                    ETokenType.Separator :
                    ETokenType.Text;

                if (_tokenTypeNew == _tokenType)
                {
                    _sb.Append(text[_i]);
                }
                else
                {
                    if (_tokenTypeNew == ETokenType.Separator)
                    {
                        // A separator run begins, and the finished word is held until its
                        // separators are complete.
                        _wordPart1 = _sb.ToString();
                    }
                    else
                    {
                        if (_wordPart1.Length > 0)
                        {
                            // A new word begins, so the previous word is emitted with the
                            // separators gathered since. _startIndex then moves to this word's
                            // first character.
                            wordList.Add(new CWord(_wordPart1, _sb.ToString(), _startIndex, wordList.Count));
                        }
                        _startIndex = _globalStartIndex;
                    }

                    _sb = new StringBuilder();
                    _sb.Append(text[_i]);

                    _tokenType = _tokenTypeNew;
                }

                ++_globalStartIndex;
            }

            // Add last word
            if (_sb.Length > 0 && _tokenType == ETokenType.Text)
            {
                // Text ending inside a word gives a last word with an empty separator.
                wordList.Add(new CWord(_sb.ToString(), "", _startIndex, wordList.Count));
            }
            else if (_wordPart1.Length > 0 && _tokenType == ETokenType.Separator)
            {
                // Text ending in separators gives them to the last word.
                wordList.Add(new CWord(_wordPart1, _sb.ToString(), _startIndex, wordList.Count));
            }


            // Correct last word
            if (wordList.Count > 0)
            {
                // Trailing pilcrow characters are stripped from the separator of the last word
                // only.
                wordList[wordList.Count - 1].pSeparator = wordList[wordList.Count - 1].pSeparator.TrimEnd('¶');
            }
            
            return wordList;
        }


        /// <summary>
        /// Process Source and Target text into list of Words. Delimiter is every character
        /// that is a known separator in languages such as "space", etc.
        /// </summary>
        /// <param name="source">Source text from source <see cref="RichTextBox"/></param>
        /// <param name="target">Target text from target <see cref="RichTextBox"/></param>
        public void ProcessTexts(string source, string target)
        {
            this.mSourceWordList = CTextSegment.ParseText(source);
            this.mTargetWordList = CTextSegment.ParseText(target);
            this.ProcessParsedTexts();
        }


        /// <summary>
        /// After texts are parse to words, create subsegments, cancel language
        /// specific corrections, link words.
        /// </summary>
        public void ProcessParsedTexts()
        {
            // Order matters: DetectCrossingWords shifts subsegment bounds and drops empty ones,
            // and linking then works on the final bounds.
            this.CreateSubsegments();
            this.DetectCrossingWords();
            this.LinkUnlinkedSubsegments();
        }


        public void RemoveLastError()
        {
            foreach (var _error in pErrorList)
            {
                if (_error is CSourceWordMisingError)
                {
                    CSourceWordMisingError _srcError = (CSourceWordMisingError)_error;
                    // Removes only the first missing-word error that ends at the last source word.
                    // The break also ends the foreach, which would fail after the list is changed.
                    if (_srcError.mEndIndex == this.mSourceWordList.Count - 1)
                    {
                        pErrorList.Remove(_srcError);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Return total number of complete words in Target.
        /// </summary>
        public int GetCompleteWords()
        {
            // Counts source words that are perfectly linked and not part of a crossing.
            return mSourceWordList.Sum(w => { return (w.IsPerfectLinked() && !w.IsCross()) ? 1 : 0; });
        }


        /// <summary>
        /// Check validity of segmenation and all its members.
        /// </summary>
        /// <returns>Result of consistency check</returns>
        public bool CheckConsistency()
        {
            // Subsegments must cover both word lists in order, each starting where the previous
            // one ended, with no gap or overlap and nothing left over. Example: with 5 source
            // words, source parts (0,3) and (3,2) pass, while (0,3) and (4,1) fail. Empty parts
            // skip the range test. An empty subsegment list passes only when both lists are empty.
            int _sourcePos = 0, _targetPos = 0;
            int _sourceLength = this.mSourceWordList.Count;
            int _targetLength = this.mTargetWordList.Count;

            foreach (var _subseg in this.mSubsegmentList)
            {
                if (_sourcePos != _subseg.pSourceStart || _targetPos != _subseg.pTargetStart)
                {
                    return false;
                }

                if (_subseg.pSourceLength > 0 && _subseg.pSourceStart + _subseg.pSourceLength > _sourceLength)
                {
                    return false;
                }

                if (_subseg.pTargetLength > 0 && _subseg.pTargetStart + _subseg.pTargetLength > _targetLength)
                {
                    return false;
                }

                _sourcePos += _subseg.pSourceLength;
                _targetPos += _subseg.pTargetLength;
            }

            if (_sourcePos != this.mSourceWordList.Count || _targetPos != this.mTargetWordList.Count)
            {
                return false;
            }

            return true;
        }


        public void DoCrossCheck()
        {
            // Errors and checked flags are reset so a rerun starts fresh.
            pErrorList.Clear();

            foreach (var _srcWord in this.mSourceWordList)
            {
                _srcWord.pCheckedWord = false;
            }
            foreach (var _tgtWord in this.mTargetWordList)
            {
                _tgtWord.pCheckedWord = false;
            }
            
            // The segment-wide double swap check runs before the subsegment checks, so its words
            // are already marked as checked when those run.
            this.DoSegmentCrossCheck();

            foreach (var _subseg in this.mSubsegmentList)
            {
                if (_subseg.pPerfectSynced)
                {
                    _subseg.DoCrossCheck(false, false, true, true);
                }
                else
                {
                    _subseg.DoCrossCheck(true, true, true, true);
                }
            }
        }


        /// <summary>
        /// Calculate error counting with given method
        /// </summary>
        /// <param name="errorCounting"></param>
        public int GetErrorCount(EErrorCounting errorCounting)
        {
            int _count = 0;
            foreach (var error in pErrorList)
            {
                // Sum of each error's own count under the given method; an empty list gives 0.
                _count += error.GetErrorCount(errorCounting);
            }
            
            return _count;
        }


        /// <summary>
        /// Returns list of strings describing errors in segment
        /// </summary>
        public List<string> GetErrorStrings()
        {
            var _list = new List<string>();
            foreach (var _error in pErrorList)
            {
                var _str = _error.GetErrorString();
                // Errors without a description are left out.
                if (_str != null)
                {
                    _list.Add(_str);
                }
            }

            return _list;
        }


        #region Private Methods

        /// <summary>
        /// Sync source and target word in Equaling Subsegment
        /// </summary>
        /// <param name="sr">Target results subsegment</param>
        void SyncSubsegmentWords(CSubstringResult sr)
        {
            // An equal run has the same length on both sides, so word i pairs with word i.
            for (int _i = 0; _i < sr.pLength; ++_i)
            {
                mSourceWordList[sr.pSourceStart + _i].Sync(mTargetWordList[sr.pTargetStart + _i], ESyncType.Perfect);
            }
        }


        /// <summary>
        /// Creates Subsegments by comparing Words
        /// </summary>
        void CreateSubsegments()
        {
            // Earlier links are cleared so a rerun does not keep stale syncs.
            foreach (var _srcWord in mSourceWordList)
            {
                _srcWord.ResetWordSync();
            }
            foreach (var _tgtWord in mTargetWordList)
            {
                _tgtWord.ResetWordSync();
            }

            // DiffText yields the common runs, expected in ascending order on both sides. The gaps
            // around them become unsynced subsegments.
            List<CSubstringResult> _res = CDiff.DiffText(mSourceWordList, mTargetWordList);

            mSubsegmentList = new List<CSubsegment>();

            int _sourceStart = 0;
            int _targetStart = 0;

            // If nothing matches, mark all as Suspicious
            if (_res.Count == 0)
            {
                // With no common run, one unsynced subsegment spans both lists, and one side may
                // be empty.
                mSubsegmentList.Add(new CSubsegment(this, 0, 0, mSourceWordList.Count, mTargetWordList.Count, false));
                return;
            }

            // Check lonely parts at the start
            var _first = _res[0];
            // Words before the first run on either side form a leading unsynced subsegment.
            if (_first.pSourceStart > 0 || _first.pTargetStart > 0)
            {
                mSubsegmentList.Add(new CSubsegment(this, 0, 0, _first.pSourceStart, _first.pTargetStart, false));
            }

            foreach (var _substr in _res)
            {
                this.SyncSubsegmentWords(_substr);

                // Create Suspicious Segment that was found between two Equal segments
                if (_sourceStart != 0 && _targetStart != 0)
                {
                    // Skipped on the first pass, where both ends are still 0 and the leading gap
                    // is handled above. Adjacent runs give a zero-length subsegment here, which
                    // CleanUpSubsegments removes later. Example: source 6 words, target 7, runs
                    // (0,0,2) and (3,4,3) give equal (0,0,2), a gap of source 2..2 and target
                    // 2..3, and equal (3,4,3).
                    mSubsegmentList.Add(new CSubsegment(this, _sourceStart, _targetStart,
                                                        _substr.pSourceStart - _sourceStart,
                                                        _substr.pTargetStart - _targetStart,
                                                        false));
                }

                // Create Equal segment
                mSubsegmentList.Add(new CSubsegment(this, _substr.pSourceStart,
                                                    _substr.pTargetStart, _substr.pLength));

                _sourceStart = _substr.pSourceStart + _substr.pLength;
                _targetStart = _substr.pTargetStart + _substr.pLength;
            }

            var _last = _res[_res.Count - 1];

            // Check the rest
            if ((_last.pSourceStart + _last.pLength < mSourceWordList.Count) ||
                (_last.pTargetStart + _last.pLength < mTargetWordList.Count))
            {
                // Words after the last run on either side form a trailing unsynced subsegment.
                int _restSourceStart = _last.pSourceStart + _last.pLength;
                int _restTargetStart = _last.pTargetStart + _last.pLength;
                int _sourceLength = mSourceWordList.Count - (_last.pSourceStart + _last.pLength);
                int _targetLength = mTargetWordList.Count - (_last.pTargetStart + _last.pLength);
                mSubsegmentList.Add(new CSubsegment(this, _restSourceStart, _restTargetStart, _sourceLength, _targetLength, false));
            }
        }


        /// <summary>
        /// Check Subsegments for crossing words, detection example "kiss me" -> "ciss mekiss"
        /// </summary>
        void DetectCrossingWords()
        {
            // State 0 looks for an unsynced part whose end in the target lies beyond its end in
            // the source. State 1 needs the next part to be a perfect run of one word. State 2
            // checks whether the part after that starts, in its source, with the stored target
            // word.
            int _state = 0;
            CSubsegment _storedSubsegment = null;
            CSubsegment _storedHitSubsegment = null;
            string _storedWord = "";

            for (int _i = 0; _i < mSubsegmentList.Count; ++_i)
            {
                CSubsegment _subseg = mSubsegmentList[_i];

                switch (_state)
                {
                    // Searching for suspicious subsegment that contains crossing words
                    case 0:
                        {
                            if (!_subseg.pPerfectSynced && _subseg.pSourceStart + _subseg.pSourceLength < (_subseg.pTargetStart + _subseg.pTargetLength))
                            {
                                // The last target word of the candidate is the word that may have
                                // crossed.
                                _storedWord = mTargetWordList[_subseg.pTargetStart + _subseg.pTargetLength - 1].pWord;
                                _state = 1;
                                _storedSubsegment = _subseg;
                            }
                        } break;

                    // Searching for next subsegment that contains crossing counterpart
                    case 1:
                        {
                            if (_subseg.pPerfectSynced && _subseg.pSourceLength == 1)
                            {
                                _state = 2;
                                _storedHitSubsegment = _subseg;
                            }
                            else
                            {
                                _state = 0;
                            }
                        } break;

                    // Check if crossing counterpart is available
                    case 2:
                        {
                            _state = 0;
                            // Is part of crossing detected?
                            if (!_subseg.pPerfectSynced &&
                                (_subseg.pSourceStart < _subseg.pTargetStart || _subseg.pTargetLength == 0))
                            {
                                // A part with no source words (extra typed words at the end) has no word to match.
                                string _str = _subseg.pSourceLength > 0 ? mSourceWordList[_subseg.pSourceStart].pWord : null;
                                // Make sure...
                                if (_storedWord == _str)
                                {
                                    // Equal words matched, mark it as error
                                    CWord _storedTargetWord = mTargetWordList[_storedSubsegment.pTargetStart + _storedSubsegment.pTargetLength - 1];
                                    CWord _matchedSourceWord = mSourceWordList[_subseg.pSourceStart];
                                    // A crossing is found. The stored target word and this source
                                    // word are paired and marked as crossing together with the
                                    // one-word run. The run then grows by one word on each side,
                                    // one target word back and one source word forward, while its
                                    // neighbours lose these words.
                                    _matchedSourceWord.Sync(_storedTargetWord, ESyncType.Perfect);
                                    _matchedSourceWord.SetPairCross();
                                    mSourceWordList[_storedHitSubsegment.pSourceStart].SetPairCross();

                                    // Win pair for coresponding subsegment
                                    _storedHitSubsegment.pSourceLength += 1;
                                    _storedHitSubsegment.pTargetLength += 1;
                                    _storedHitSubsegment.pTargetStart = Math.Max(_storedHitSubsegment.pTargetStart - 1, 0);

                                    // Lengths and start are clamped at 0 so the shifts never make
                                    // them negative.
                                    _storedSubsegment.pTargetLength = Math.Max(_storedSubsegment.pTargetLength - 1, 0);

                                    // Wine last word in suspicious subsegment
                                    _subseg.pSourceStart += 1;
                                    _subseg.pSourceLength = Math.Max(_subseg.pSourceLength - 1, 0);
                                }

                                // Whether matched or not, this part may itself start the next
                                // crossing, so a chain of crossings is followed.
                                if (!_subseg.pPerfectSynced)
                                {
                                    if (_subseg.pSourceStart + _subseg.pSourceLength < (_subseg.pTargetStart + _subseg.pTargetLength) ||
                                        _subseg.pSourceLength == 0)
                                    {
                                        _storedWord = mTargetWordList[_subseg.pTargetStart + _subseg.pTargetLength - 1].pWord;
                                        _state = 1;
                                        _storedSubsegment = _subseg;
                                    }
                                }
                            }
                        } break;
                }
            }

            // The shifts can leave parts empty, and those are dropped before linking.
            CleanUpSubsegments();
        }


        /// <summary>
        /// Remove empty Subsegments.
        /// </summary>
        void CleanUpSubsegments()
        {
            mSubsegmentList = mSubsegmentList.Where(s => s.pSourceLength > 0 || s.pTargetLength > 0).ToList();
        }


        /// <summary>
        /// Create Similar links between unlinked Words inside unlinked Subsegments.
        /// </summary>
        void LinkUnlinkedSubsegments()
        {
            // Find all uncoupled subsegments and filter them
            var _unsynced = mSubsegmentList.Where(s => !s.pPerfectSynced).ToList();

            // Words here are compared with the similar comparer, not for equality.
            diff_match_patch<CWord> _diffMatch = new diff_match_patch<CWord>(CWordSimilarComparer.GetComparer());

            foreach (var _subseg in _unsynced)
            {
                // Diff Subsegment
                var _res = _diffMatch.CalculateDiff(mSourceWordList.GetRange(_subseg.pSourceStart, _subseg.pSourceLength),
                                                    mTargetWordList.GetRange(_subseg.pTargetStart, _subseg.pTargetLength));

                // Create Similar syncs for every same substring in source and target subsegments
                foreach (var _substr in _res)
                {
                    for (int _i = 0; _i < _substr.pLength; ++_i)
                    {
                        // Assign new unique link for every placed suspicios word
                        int _sourceIndex = _subseg.pSourceStart + _substr.pSourceStart + _i;
                        int _targetIndex = _subseg.pTargetStart + _substr.pTargetStart + _i;
                        mSourceWordList[_sourceIndex].Sync(mTargetWordList[_targetIndex], ESyncType.Similar);
                    }
                }

                // Link what's left
                int _srcIndex = _subseg.pSourceStart;
                int _tgtIndex = _subseg.pTargetStart;
                // Walks both ranges in step. A word that is already linked moves the other side to
                // just past its partner, so later pairs keep the order of the existing links. A
                // partner past the range end stops the walk. Whatever is left when one side runs
                // out stays unlinked.
                while (_srcIndex < _subseg.pSourceStart + _subseg.pSourceLength &&
                       _tgtIndex < _subseg.pTargetStart + _subseg.pTargetLength)
                {
                    CWord _srcWord = mSourceWordList[_srcIndex];
                    CWord _tgtWord = mTargetWordList[_tgtIndex];

                    if (_srcWord.IsLinked())
                    {
                        ++_srcIndex;
                        _tgtIndex = _srcWord.pLink.pIndex + 1;
                        continue;
                    }

                    if (_tgtWord.IsLinked())
                    {
                        ++_tgtIndex;
                        _srcIndex = _tgtWord.pLink.pIndex + 1;
                        continue;
                    }

                    // Simply link them
                    _srcWord.Sync(_tgtWord, ESyncType.Similar);

                    ++_srcIndex;
                    ++_tgtIndex;
                }
            }
        }


        /// <summary>
        /// Perform cross check for double swapped words at segment.
        /// </summary>
        void DoSegmentCrossCheck()
        {
            // Search for cross at first word
            for (int _srcIndex = 0; _srcIndex < mSourceWordList.Count; ++_srcIndex)
            {
	            CWord _srcWord = mSourceWordList[_srcIndex];

                // pIndex is taken as the word's position in the list, as set by ParseText.
                if (_srcWord.IsCross() && _srcWord.pIndex + 1 < mSourceWordList.Count)
	            {
	                CWord _srcWordNext = mSourceWordList[_srcWord.pIndex + 1];
	                // A crossing word followed by two more words is checked here. If the third
	                // source word has the same text as the target word just before the second
	                // word's partner, the three source words are resynced to three consecutive
	                // target words from there and reported as a double swap.
	                if (_srcWord.pIndex + 2 < mSourceWordList.Count &&
                        _srcWordNext.pLink.pIndex - 1 >= 0)
	                {
	                    CWord _srcWord3 = mSourceWordList[_srcWord.pIndex + 2];
	                    CWord _tgtWord2 = mTargetWordList[_srcWordNext.pLink.pIndex - 1];

                        if (_srcWord3.pWord == _tgtWord2.pWord)
	                    {
	                        _tgtWord2.ResetWordSync();
	                        _srcWord3.ResetWordSync();

	                        // RESYNC
	                        for (int _i = 0; _i < 3; ++_i)
	                        {
                                mSourceWordList[_srcWord.pIndex + _i].Sync(mTargetWordList[_tgtWord2.pIndex + _i], ESyncType.Similar);
	                        }

	                        CSubsegment.SetCheckedWords(mSourceWordList, _srcWord.pIndex, _srcWord3.pIndex);

                            pErrorList.Add(new CDoubleSwappedError(_srcWord.pIndex, _tgtWord2.pIndex, this));
	                    }
	                }
	                // Together with the loop increment this skips the word after a crossing word,
	                // so that word is never taken as the start of another check.
	                ++_srcIndex; 
	            }
            }
        }


        #endregion Private Methods

        #region Text Data

        /// <summary>
        /// List of Source Words.
        /// </summary>
        public List<CWord> mSourceWordList { get; private set; }


        /// <summary>
        /// List of Target Words.
        /// </summary>
        public List<CWord> mTargetWordList { get; private set; }


        /// <summary>
        /// Internal SubsegmentList
        /// </summary>
        public List<CSubsegment> mSubsegmentList { get; private set; }


        /// <summary>
        /// Start index of segment in all text in Source in StringLength without any RTF.
        /// </summary>
        public int pOffset { get; private set; }


        /// <summary>
        /// Start index of segment in all text in Source in RTFLength with RTF text.
        /// </summary>
        public int pRTFOffset { get; private set; }


        /// <summary>
        /// Container that holds every type of detected error.
        /// </summary>
        public List<CError> pErrorList { get; set; }

        #endregion Text Data
    }

    // ---------------------------------------------------------------------------
}
// ---------------------------------------------------------------------------
