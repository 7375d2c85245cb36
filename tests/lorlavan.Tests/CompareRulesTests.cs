/*
 * Each test compares a source text with a typed text through the statically imported Compare
 * helper. It then checks what the comparison produced: the errors of the first segment, their
 * strings, the marked text and colour of the target box, or the error counts. Other tests call
 * CTextSegment's cross check, ParseText and CheckConsistency, and CMyRTB's character replacement
 * directly. The class belongs to the WinForms collection, so xUnit never runs its tests in
 * parallel with other tests that create RichTextBox controls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CytaRen.CompareEngine;
using CytaRen.RTB;
using Xunit;
using static lorlavan.Tests.CompareComponentTests;

namespace lorlavan.Tests
{
    /// <summary>The rules the compare jobs rest on.</summary>
    [Collection("WinForms")]
    public class CompareRulesTests
    {
        /// <summary>
        /// Each row holds a source text, a typed text, the single error type expected, its
        /// GetErrorString, the target text after marking and the highlight colour. Marking can
        /// insert characters: "_" where "quick brown" is missing, and "~" between the swapped
        /// words. The superfluous-word row expects a null error string, and both space rows expect
        /// the same colour.
        /// </summary>
        public static TheoryData<string, string, Type, string, string, Color> ErrorKinds => new TheoryData<string, string, Type, string, string, Color>
        {
            { "the quick brown fox jumps", "the fox jumps", typeof(CSourceWordMisingError), "quick brown", "the_fox jumps", CConstant.kSourceWordMisingColor },
            { "the quick brown fox", "the quick very brown fox", typeof(CTargetWordSuperfluousError), null, "the quick very brown fox", CConstant.kTargetWordSuspiciousColor },
            { "the quick brown fox", "the brown quick fox", typeof(CSwappedWordsError), "quick brown ", "the brown~quick fox", CConstant.kSwappedWordColor },
            { "the quick brown fox", "the quickbrown fox", typeof(CMissingSpaceError), "quick brown ", "the quickbrown fox", CConstant.kMissingSpaceColor },
            { "the quick brown fox", "the qu ick brown fox", typeof(CSuperfluousSpaceError), "quick brown ", "the qu ick brown fox", CConstant.kMissingSpaceColor },
            { "one two three four five", "one four three two five", typeof(CDoubleSwappedError), "twothreefour", "one four three two five", CConstant.kDoubleSwappedWordColor },
            { "the quick brown fox", "the quikc brown fox", typeof(CWordMismatchError), "the quick brown", "the quikc brown fox", CConstant.kWordMismatchColor },
        };

        [Theory]
        [MemberData(nameof(ErrorKinds))]
        public void EachErrorKind_IsFoundDescribedAndMarked(string source, string typed, Type kind, string text, string marked, Color color)
        {
            var cc = Compare(source, typed);
            // Assert.Single requires exactly one error in the first segment and fails on none or
            // several.
            var error = Assert.Single(cc.pSegmentList[0].pErrorList);
            Assert.IsType(kind, error);
            Assert.Equal(text, error.GetErrorString());
            // This is the target box text after marking, not the typed text, so marker characters
            // count.
            Assert.Equal(marked, cc.pTargetRTB.Text);
            // SelectionBackColor reads the selection that the marking left behind, which is the
            // error's highlight.
            Assert.Equal(color, cc.pTargetRTB.SelectionBackColor);
        }

        [Fact]
        public void SuperfluousWords_AreStruckThrough()
        {
            var box = Compare("the quick brown fox", "the quick very brown fox").pTargetRTB;
            // In "the quick very brown fox" the range 10 to 13 is "very", the inserted word, and
            // the range 4 to 8 is "quick", which matches the source.
            box.Select(10, 4);
            Assert.True(box.SelectionFont.Strikeout);
            box.Select(4, 5);
            Assert.False(box.SelectionFont.Strikeout);
        }

        [Fact]
        public void WrongWordAmongMissingOnes_IsPairedWithTheSimilarSourceWord()
        {
            // The typed "gardn" pairs with "garden" rather than with "house", so the first error
            // is "house" alone and the second covers the stretch "house garden y".
            var errors = Compare("x house garden y", "x gardn y").GetErrorStrings();
            Assert.Equal(new[] { "house", "house garden y" }, errors);
        }

        [Theory]
        [InlineData("one two  three", false, true)]
        [InlineData("a bcd ef", true, true)]
        public void WordAndSeparatorMismatch(string typed, bool word, bool separator)
        {
            // "a bcd ef" against "ab cd ef" moves a space, which gives both a word and a separator
            // mismatch. "one two  three" only doubles a space, which gives a separator mismatch
            // alone.
            var cc = Compare(typed.Contains("bcd") ? "ab cd ef" : "one two three", typed);
            var error = (CWordMismatchError)Assert.Single(cc.pSegmentList[0].pErrorList);
            Assert.Equal(word, error.pWordMismatch);
            Assert.Equal(separator, error.pSeparatorMismatch);
        }

        [Theory]
        [InlineData(true, 3, EErrorCounting.Separate)]
        [InlineData(false, 1, EErrorCounting.Merge)]
        public void MissingRun_CountsPerWordOrOnce(bool separate, int count, EErrorCounting style)
        {
            // "a e" drops b, c and d, so counting per word gives 3 and merging the run gives 1.
            var cc = Compare("a b c d e", "a e", 1, separate);
            Assert.Equal(count, cc.pErrorCount);
            Assert.Equal(style, cc.pErrorCountingStyle);
        }

        [Theory]
        [InlineData(true, 3)]
        [InlineData(false, 2)]
        public void ExtraWordsAroundAOneWordMatch_CountPerWordOrPerRun(bool separate, int count)
        {
            // "x" before the match and "y z" after it give 3 counted per word, or 2 counted per
            // run.
            Assert.Equal(count, Compare("one", "x one y z", 1, separate).pErrorCount);
        }

        [Fact]
        public void MissingWordsOfALaterSegment_AreMarkedAtTheSegmentOffset()
        {
            // The segment starts at offset 6 of the source, so the missing "b" at segment position
            // 2 must be marked at 6 + 2 = 8.
            var segment = new CTextSegment("a b c", "a c", 6, 0);
            segment.DoCrossCheck();
            var source = new RichTextBox { Text = "a b c¶\na b c" };
            Assert.IsType<CSourceWordMisingError>(Assert.Single(segment.pErrorList)).HighlightInRTB(source, null);
            Assert.Equal(8, source.SelectionStart);
        }

        [Fact]
        public void ParseText_SplitsWordsWithTheirSeparators()
        {
            // Leading spaces give an empty word at position 0 whose separator holds them. "ab"
            // follows at position 2 with index 1, and "cd" at position 5 with no separator.
            Assert.Equal(new[] { "|  |0|0", "ab| |2|1", "cd||5|2" },
                CTextSegment.ParseText("  ab cd").Select(w => w.pWord + "|" + w.pSeparator + "|" + w.pTextPosition + "|" + w.pIndex));
            // ToString joins a word and its separator, and the trailing "¶" yields no word of its
            // own.
            Assert.Equal(new[] { "ab\t", "cd" }, CTextSegment.ParseText("ab\tcd¶").Select(w => w.ToString()));
        }

        [Fact]
        public void CheckConsistency_FailsOnGapInSubsegments()
        {
            // The mismatch at "x" splits the segment into subsegments. Moving the second one's
            // source start by one opens a gap that CheckConsistency must detect.
            var segment = new CTextSegment("a b c d", "a x c d", 0, 0);
            Assert.True(segment.CheckConsistency());
            segment.mSubsegmentList[1].pSourceStart += 1;
            Assert.False(segment.CheckConsistency());
        }

        [Fact]
        public void ReplaceAlternationChars_NormalisesTypedTextBeforeCompare()
        {
            // The en dash, the curly quotes and the no-break space each become one ASCII
            // character. Lengths stay the same, so the selection of 2 to 4 keeps its place.
            var box = new CMyRTB { Text = "a\u2013b \u201Cc\u201D d\u00A0e" };
            box.Select(2, 3);
            box.ReplaceAlternationChars();
            Assert.Equal("a-b \"c\" d e", box.Text);
            Assert.Equal(2, box.SelectionStart);
            Assert.Equal(3, box.SelectionLength);
            // The right single quote and the curly double quotes count as their ASCII forms, so
            // this comparison finds no error.
            Assert.Equal(0, Compare("it's \"ok\"", "it\u2019s \u201Cok\u201D").pErrorCount);
        }
    }
}
