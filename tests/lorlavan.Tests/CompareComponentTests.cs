/*
 * Exercises CompareComponent and CVisualizer through the calls a caller makes, using a helper that
 * puts the source into a RichTextBox and the typed text into a CMyRTB and then runs
 * CompareWithOrigin. The cases pin segment and error counts for several repeat counts, the
 * reverse-text check, the character diff with its markers and strike-through, both HTML report
 * writers, and the completeness and keystroke figures. Being in one xUnit collection, these tests
 * never run in parallel with each other.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CytaRen.CompareEngine;
using CytaRen.RTB;
using Xunit;

namespace lorlavan.Tests
{
    /// <summary>The library's jobs, used as a caller uses them: typed text in a CMyRTB, source in a RichTextBox.</summary>
    [Collection("WinForms")]
    public class CompareComponentTests
    {
        internal static CompareComponent Compare(string source, string typed, int repeatCount = 1, bool separate = true)
        {
            // The source is both shown in the source box and passed to CompareWithOrigin.
            var cc = new CompareComponent { pSourceRTB = new RichTextBox { Text = source }, pTargetRTB = new CMyRTB { Text = typed } };
            cc.CompareWithOrigin(source, repeatCount, separate);
            return cc;
        }

        [Theory]
        [InlineData(1, "one two three", 1, 0)]
        [InlineData(3, "one two three¶\none two¶\n", 3, 4)]
        [InlineData(0, "one two three¶\none twx three", 2, 1)]
        [InlineData(-1, "one two th", 1, 0)]
        public void CompareWithOrigin_SegmentsAndCountsPerRepeatCount(int repeatCount, string typed, int segments, int errors)
        {
            var cc = Compare("one two three", typed, repeatCount);
            Assert.Equal(segments, cc.pSegmentList.Count);
            Assert.Equal(errors, cc.pErrorCount);
            // Besides the counts, each segment must pass its own consistency check.
            Assert.All(cc.pSegmentList, s => Assert.True(s.CheckConsistency()));
        }

        [Fact]
        public void CompareWithRevertText_ChecksSourceThenReversedCopy()
        {
            // No source box is set here; the source comes only as the string argument.
            var cc = new CompareComponent { pTargetRTB = new CMyRTB { Text = "abc def¶\nfed cab" } };
            cc.CompareWithRevertText("abc def", false);
            Assert.Equal(1, cc.pErrorCount);
            Assert.Equal(new[] { "fed cba" }, cc.GetErrorStrings());
            Assert.Equal(EErrorCounting.Merge, cc.pErrorCountingStyle);
            Assert.Equal(0.75f, cc.pCompleteness);
        }

        [Fact]
        public void DiffCompare_MarksCharacterDifferences()
        {
            var target = new CMyRTB { Text = "helo wrold!" };
            var cc = new CompareComponent { pSourceRTB = new RichTextBox(), pTargetRTB = target };
            cc.DiffCompare("hello world");
            Assert.Equal("Equal:hel Insert:_ Equal:o Delete:  Equal:w Insert:_ Equal:r Delete:o Equal:ld Delete:!",
                string.Join(" ", cc.pDiffList.Select(d => d.pType + ":" + d.pText)));
            Assert.Equal(5, cc.pErrorCount);
            Assert.Equal(0.5f, cc.pCompleteness);
            Assert.Equal("hel_o w_rold!", target.Text);
            // Missing characters appear as _ in the target text and extra ones stay: index 9 is
            // the o of Delete:o and is struck out, while index 10 starts Equal:ld and is not.
            target.Select(9, 1);
            Assert.True(target.SelectionFont.Strikeout);
            target.Select(10, 1);
            Assert.False(target.SelectionFont.Strikeout);
        }

        [Fact]
        public void VisualizeInHTML_WritesWordAndDiffReports()
        {
            string words = Path.GetTempFileName(), chars = Path.GetTempFileName();
            var cc = Compare("the quick brown fox", "the quikc brown fox");
            CVisualizer.VisualizeInHTML(cc.pSegmentList, cc.pErrorCountingStyle, 40, words, new List<string> { "note" }, null, "<html><body><table>", "Generated");
            // The same component is reused: a new target text and DiffCompare fill pDiffList for
            // the character report.
            cc.pTargetRTB.Text = "helo";
            cc.DiffCompare("hello");
            CVisualizer.VisualizeInHTML(cc.pDiffList, 3, chars, null, null, "<table>", "Made");

            string w = File.ReadAllText(words), c = File.ReadAllText(chars);
            Assert.StartsWith("<html><body><table><tr><td class=\"cell\">", w);
            Assert.Contains("the&nbsp;<span class=\"highlight-1\">quikc</span>&nbsp;brown&nbsp;fox</td><td class=\"cell\"><span class=\"bold\">X</span></td></tr>", w);
            Assert.Contains("note<br/>", w);
            Assert.EndsWith("</html>\r\n", w);
            Assert.Contains("hel</td><td class=\"cell\"><span class=\"bold\"></span>", c);
            Assert.Contains("<span class=\"highlight-2\">_</span>o</td><td class=\"cell\"><span class=\"bold\">X</span>", c);
            Assert.Contains("Made: ", c);
            // A path in a folder that does not exist makes the writer throw
            // DirectoryNotFoundException, which ThrowsAny accepts as an IOException.
            Assert.ThrowsAny<IOException>(() => CVisualizer.VisualizeInHTML(cc.pDiffList, 3, Path.Combine(words + ".d", "r.html"), null, null, "<table>", "Made"));
        }

        [Fact]
        public void Figures_CompletenessKeystrokesAndErrorStrings()
        {
            var cc = Compare("The quick brown fox jumps", "The quikc fox jumps");
            Assert.Equal(0.6f, cc.pCompleteness);
            Assert.Equal(20, cc.GetRawKeyStrokeSum());
            Assert.Equal(3, CompareComponent.GetKeyStrokesCount("Ab¶"));
            Assert.Equal(new[] { "brown", "The quick brown" }, cc.GetErrorStrings());
        }
    }
}
