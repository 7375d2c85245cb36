// ---------------------------------------------------------------------------
#pragma warning disable 0675, 0649
// ---------------------------------------------------------------------------
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using SLF;
using CytaRen.Properties;
// ---------------------------------------------------------------------------

namespace CytaRen.CompareEngine
{
    // ---------------------------------------------------------------------------

    /// <summary>
    /// Visualizes <see cref="CTextSegment"/> or <see cref="CDiffItem"/> collection in context.
    /// </summary>
    public class CVisualizer
    {
        /// <summary>
        /// Visualize <see cref="CTextSegment"/> collection in context into 
        /// RTBs, coloring every error in right color.
        /// </summary>
        /// <param name="segmentList">List of <see cref="CTextSegment"/> to visualize</param>
        /// <param name="sourceRTB">Source <see cref="RichTextBox"/> to work with</param>
        /// <param name="targetRTB">Traget <see cref="RichTextBox"/> to work with</param>
        public static void VisualizeInRTB(List<CTextSegment> segmentList,
                                          RichTextBox sourceRTB,
                                          RichTextBox targetRTB)
        {
            // Do not highlight source text in case of several segments
            RichTextBox _highlightedSourceRTB = (segmentList.Count > 1) ? null : sourceRTB;

            // Errors of all segments go into one list, so a single sort orders them across segment
            // borders before anything is highlighted.
            var _list = new List<CError>();
            foreach (var _seg in segmentList)
            {
                _list.AddRange(_seg.pErrorList);
            }

            // List.Sort is not stable, so errors that CompareErrors ranks as equal may be
            // highlighted in any order.
            _list.Sort(CError.CompareErrors);

            foreach (var _error in _list)
            {
                try
                {
                    // If one error fails, it is logged and skipped, and the remaining errors are
                    // still highlighted.
                    _error.HighlightInRTB(_highlightedSourceRTB, targetRTB);
                }
                catch (Exception ex)
                {
                    Logger.pInstance.Error(ex.Message);
                }
            }
        }


        /// <summary>
        /// Visualize <see cref="CDiffItem"/> collection in context into RTBs.
        /// </summary>
        /// <param name="differences">Not-null list of <see cref="CDiffItem"/></param>
        /// <param name="sourceRTB">Source <see cref="RichTextBox"/> to work with</param>
        /// <param name="targetRTB">Target <see cref="RichTextBox"/> to work with</param>
        public static void VisualizeInRTB(List<CDiffItem> differences, RichTextBox sourceRTB, RichTextBox targetRTB)
        {
            // Without both boxes there is nothing to do. The differences list itself is not
            // checked and must not be null.
            if (sourceRTB == null || targetRTB == null)
            {
                return;
            }

            // The whole text is written before any colouring, because selection offsets index into
            // the final text. Each item starts at the summed length of the items before it, e.g.
            // "ab ", "cd", "e" start at 0, 3 and 5.
            targetRTB.Clear();
            foreach (CDiffItem _diffItem in differences)
            {
                targetRTB.AppendText(_diffItem.pText);
            }

            int _startIndex = 0;
            foreach (CDiffItem _diffItem in differences)
            {
                switch (_diffItem.pType)
                {
                    case EDiffType.Delete:
                        {
                            targetRTB.SelectionStart = _startIndex;
                            targetRTB.SelectionLength = _diffItem.pText.Length;
                            targetRTB.SelectionBackColor = CConstant.kTargetWordSuspiciousColor;
                            // Deleted text keeps its place in the target box and is struck through
                            // on top of the suspicious colour.
                            targetRTB.SelectionFont = new Font(targetRTB.SelectionFont,
                                                               FontStyle.Strikeout);
                        }
                        break;

                    case EDiffType.Insert:
                        {
                            targetRTB.SelectionStart = _startIndex;
                            targetRTB.SelectionLength = _diffItem.pText.Length;
                            targetRTB.SelectionBackColor = CConstant.kSourceWordMisingColor;
                        }
                        break;

                    case EDiffType.Mismatch:
                        {
                            targetRTB.SelectionStart = _startIndex;
                            targetRTB.SelectionLength = _diffItem.pText.Length;
                            targetRTB.SelectionBackColor = CConstant.kWordMismatchColor;
                        }
                        break;

                    default:
                        {
                            // Do nothing
                        }
                        break;
                }

                // Advanced for every item, including unhighlighted ones, so offsets stay aligned
                // with the appended text.
                _startIndex += _diffItem.pText.Length;
            }
        }


        /// <summary>
        /// Visualize <see cref="CTextSegment"/> collection in context into file in HTML format,
        /// coloring every error in right color.
        /// </summary>
        /// <param name="segmentList">Not-null list of <see cref="CTextSegment"/></param>
        /// <param name="errorCounting">Nur of errors are counted</param>
        /// <param name="lineLength">Length of report line in words</param>
        /// <param name="filename">Target filename to create</param>
        /// <param name="footnotes">Footnotes to output</param>
        /// <param name="hiddenFootnotes">Hidden footnotes to output</param>
        public static void VisualizeInHTML(List<CTextSegment> segmentList, EErrorCounting errorCounting,
                                           int lineLength, string filename,
                                           List<string> footnotes, List<string> hiddenFootnotes,
                                           string header, string generated)
        {
            // The highlight table holds one format index per character of all rows together, 0
            // meaning plain text, so its length is the summed row length.
            List<CReportRow> _reportList = ParseReportRows(segmentList, lineLength);

            int _charCount = 0;
            foreach (var _row in _reportList)
            {
                _charCount += _row.pLine.Length;
            }

            var _list = new List<CError>();
            foreach (var _seg in segmentList)
            {
                _list.AddRange(_seg.pErrorList);
            }

            _list.Sort(CError.CompareErrors);

            // All report lines are parsed; highlight
            int[] _tab = new int[_charCount];
            // Each error writes into the shared table at absolute character offsets, in the sorted
            // order from above.
            foreach (var err in _list)
            {
                err.HighlightInHTML(_tab, _reportList, errorCounting);
            }

            // Write out
            ExportToHTML(_reportList, _tab, filename, footnotes, hiddenFootnotes, header, generated);
        }


        /// <summary>
        /// Visualize <see cref="CDiffItem"/> collection in context into file in HTML format, coloring
        /// every insertion/deletion/mismatch in special color.
        /// </summary>
        public static void VisualizeInHTML(List<CDiffItem> differences,
                                           int lineLength, string filename,
                                           List<string> footnotes, List<string> hiddenFootnotes,
                                           string header, string generated)
        {
            int _charCount = 0;

            // A null list is treated as empty and gives a report without rows.
            if (differences == null)
            {
                differences = new List<CDiffItem>();
            }
            foreach (CDiffItem _diffItem in differences)
            {
                _charCount += _diffItem.pText.Length;
            }

            int _startIndex = 0;
            // One format index per character of the concatenated item texts. The index becomes the
            // highlight-N class in the HTML, and 0 leaves the text plain.
            int[] _formattingTable = new int[_charCount];
            StringBuilder _sb = new StringBuilder();
            foreach (CDiffItem _diffItem in differences)
            {
                _sb.Append(_diffItem.pText);

                switch (_diffItem.pType)
                {
                    case EDiffType.Insert:
                        {
                            SetFormattingToArray(_formattingTable, _startIndex,
                                                 _startIndex + _diffItem.pText.Length,
                                                 CSourceWordMisingError.kSourceWordMissingFmtIndex);
                        }
                        break;

                    case EDiffType.Delete:
                        {
                            SetFormattingToArray(_formattingTable, _startIndex,
                                                 _startIndex + _diffItem.pText.Length,
                                                 CTargetWordSuperfluousError.kTargetWordSuperfluousFmtIndex);
                        }
                        break;

                    case EDiffType.Mismatch:
                        {
                            SetFormattingToArray(_formattingTable, _startIndex,
                                                 _startIndex + _diffItem.pText.Length,
                                                 CWordMismatchError.kWordMismatchFmtIndex);
                        }
                        break;

                    default:
                        {
                            // Do nothing
                        }
                        break;
                }

                _startIndex += _diffItem.pText.Length;
            }

            String _diffText = _sb.ToString();
            var _reportList = new List<CReportRow>();
            // Rows here are cut by character count, not at word borders, so a word can run over
            // two rows. With 25 characters and lineLength 10 the rows hold 10, 10 and 5
            // characters. lineLength must be above zero, or the index never advances.
            for (int _i =0; _i < _charCount; _i += lineLength)
            {
                int _count = Math.Min(lineLength, _diffText.Length - _i);
                // The row's error count is the number of highlighted characters in it, so a row
                // with three highlighted characters gets three X marks.
                int _errCount = _formattingTable.Skip(_i).Take(_count).Count(val => { return val > 0; });
                _reportList.Add(new CReportRow(_diffText.Substring(_i, _count), _errCount));
            }

            ExportToHTML(_reportList, _formattingTable, filename, footnotes, hiddenFootnotes, header, generated);
        }


        /// <summary>
        /// Set formatting index into table slice.
        /// </summary>
        /// <param name="array">Destination not null array</param>
        /// <param name="start">Start position to fill</param>
        /// <param name="end">End position to fill</param>
        /// <param name="fmtIndex">New formatting index</param>
        private static void SetFormattingToArray(int[] array,
                                                 int start, int end,
                                                 int fmtIndex)
        {
            // Fills the half-open range [start, end); end must not exceed the array length.
            for (int _i = start; _i < end; ++_i)
            {
                array[_i] = fmtIndex;
            }
        }


        /// <summary>
        /// Split text source from list of <see cref="CTextSegment"/> into
        /// elements with fixed amount of letters. The last letter of row may
        /// not contain whitespace to avoid word-wrap.
        /// </summary>
        /// <param name="segmentList">List of all <see cref="CTextSegment"/></param>
        /// <param name="lineLength">Wished length in characters</param>
        /// <returns>List of log report elements, each <see cref="CReportRow"/> element can have up to lineLength in length</returns>
        private static List<CReportRow> ParseReportRows(List<CTextSegment> segmentList, int lineLength)
        {
            // Starts with one empty row so the last row always exists for AddWord. An empty
            // segment list returns just this row.
            var _reportList = new List<CReportRow> { new CReportRow() };

            int _availableLength = lineLength;
            // Setting _availableLength to -1 after each segment makes the next segment's first
            // word fail the fit test and open a new row, so segments never share a row.
            foreach (CTextSegment _seg in segmentList)
            {
                for (int _i = 0; _i < _seg.mTargetWordList.Count; ++_i)
                {
                    CWord _word = _seg.mTargetWordList[_i];
                    string _text = _word.ToString();

                    // Rows are filled from target words only. Example with lineLength 10: "abc "
                    // and "defgh " fill the first row exactly, and "ij " no longer fits.
                    if (_text.Length <= _availableLength)
                    {
                        _availableLength -= _text.Length;
                        _reportList[_reportList.Count - 1].AddWord(_text);
                    }
                    else
                    {
                        // A word longer than a whole line goes alone onto an empty row, which then
                        // exceeds lineLength, and a fresh row follows.
                        if (_availableLength == lineLength)
                        {
                            _reportList[_reportList.Count - 1].AddWord(_text);
                            _reportList.Add(new CReportRow());
                            _availableLength = lineLength;
                        }
                        else
                        {
                            // Otherwise the word is retried on a new row; --_i repeats this index
                            // after the loop's increment.
                            _reportList.Add(new CReportRow());
                            _availableLength = lineLength;
                            --_i;
                        }
                    }
                }

                // Hard end linebrak at segment border
                _availableLength = -1;
            }

            return _reportList;
        }


        /// <summary>
        /// Returns appropriate <see cref="CReportRow"/> and corresponding offset
        /// in <see cref="CReportRow"/> for source text by index in source text
        /// </summary>
        /// <param name="reportLines">List of <see cref="CReportRow"/> containing source text</param>
        /// <param name="index">Absolute offset in source text</param>
        /// <returns>Pair of <see cref="CReportRow"/> and offset within in it</returns>
        public static KeyValuePair<CReportRow, int> GetRowByIndex(List<CReportRow> reportLines, int index)
        {
            // Rows are walked while their lengths are subtracted. With row lengths 10 and 7, index
            // 12 gives the second row and offset 2. Empty rows never match.
            foreach (CReportRow _row in reportLines)
            {
                if (index < _row.pLine.Length)
                {
                    return new KeyValuePair<CReportRow, int>(_row, index);
                }

                index -= _row.pLine.Length;
            }

            // An index past the last row returns a null row, so callers must check the key.
            return new KeyValuePair<CReportRow, int>(null, 0);
        }


        /// <summary>
        /// Export  list of <see cref="CReportRow"/> into file in HTML format.
        /// </summary>
        /// <param name="reportLines">List of <see cref="CReportRow"/>, HTML export source</param>
        /// <param name="formattingTable">Highlight colors</param>
        /// <param name="filename">Filename to write to</param>
        /// <param name="footnotes">Appends line below wrapping table</param>
        /// <param name="hiddenFootnotes">Appends invisible line to Body</param>
        /// <param name="header">File header</param>
        /// <param name="generated">localized string for "Generated"</param>
        static void ExportToHTML(List<CReportRow> reportLines, int[] formattingTable,
                                 string filename, List<string> footnotes,
                                 List<string> hiddenFootnotes, string header, string generated)
        {
            // _rowOffset is the absolute offset of the current row's first character in
            // formattingTable, which must cover the summed length of all rows.
            StreamWriter _writer = null;
            int _rowOffset = 0;
            try
            {
                _writer = new StreamWriter(filename);

                _writer.Write(header);

                foreach (var _row in reportLines)
                {
                    _writer.WriteLine("<tr><td class=\"cell\">");

                    // -1 matches no table value, so the first character of every row opens its
                    // span afresh. The span is closed again at the row end, so no span crosses a
                    // table cell.
                    int _prevFormat = -1;

                    for (int _i = 0; _i < _row.pLine.Length; ++_i)
                    {
                        if (formattingTable[_rowOffset + _i] != _prevFormat)
                        {
                            if (_prevFormat > 0)
                            {
                                _writer.Write("</span>");
                            }

                            _prevFormat = formattingTable[_rowOffset + _i];
                            if (_prevFormat != 0)
                            {
                                _writer.Write("<span class=\"highlight-{0}\">", _prevFormat);
                            }
                        }

                        // Every character is escaped one by one. Spaces become &nbsp; so runs of
                        // spaces are kept and the line does not wrap.
                        switch (_row.pLine[_i])
                        {
                            case ' ':
                                _writer.Write("&nbsp;");
                                break;

                            case '<':
                                _writer.Write("&lt;");
                                break;

                            case '>':
                                _writer.Write("&gt;");
                                break;

                            case '&':
                                _writer.Write("&amp;");
                                break;

                            case '"':
                                _writer.Write("&quot;");
                                break;

                            case '\'':
                                _writer.Write("&#39;");
                                break;

                            default:
                                _writer.Write(_row.pLine[_i]);
                                break;
                        }
                    }

                    if (_prevFormat > 0)
                    {
                        _writer.Write("</span>");
                    }

                    // The second cell shows one X per counted error of the row.
                    _writer.WriteLine("</td><td class=\"cell\"><span class=\"bold\">{0}</span></td></tr>",
                                      new string('X', _row.pErrorCount));

                    _rowOffset += _row.pLine.Length;
                }

                // The header is written verbatim and has to open the table that is closed here.
                _writer.WriteLine("</table>");

                _writer.WriteLine("<div class=\"hidden\">");
                if (hiddenFootnotes != null)
                {
                    foreach (var footnote in hiddenFootnotes)
                    {
                        // Footnotes are written without escaping, so they can carry markup.
                        _writer.WriteLine("<span>{0}</span>", footnote);
                    }
                }
                _writer.WriteLine("</div>");

                _writer.Write("<div class=\"footer\">");
                if (footnotes != null)
                {
                    foreach (var footnote in footnotes)
                    {
                        _writer.WriteLine("{0}<br/>", footnote);
                    }
                }
                // Local time in the current culture's format.
                _writer.WriteLine("{0}: {1}</div>", generated, DateTime.Now.ToString());

                _writer.Write(Resources.kHtmlFooter);
            }
            finally
            {
                // A failure to create or write the file reaches the caller. The writer is closed
                // on every path and keeps whatever was written.
                if (_writer != null)
                {
                    _writer.Close();
                }
            }
        }
    }


    // ---------------------------------------------------------------------------

    /// <summary>
    /// Class represens one log report element
    /// </summary>
    public class CReportRow
    {
        public CReportRow()
        {
            pLine = "";
        }


        public CReportRow(string line, int errors)
        {
            pLine = line;
            pErrorCount = errors;
        }


        public void AddWord(string s)
        {
            pLine += s;
        }


        public string pLine { get; set; }

        public int pErrorCount { get; set; }

        int[] mFormattingTable = null;
        /// <summary>
        /// Created on first read with the line's current length. It is not resized when AddWord
        /// later lengthens the line.
        /// </summary>
        public int[] pFormattingTable
        {
            get
            {
                if (mFormattingTable == null)
                {
                    mFormattingTable = new int[this.pLine.Length];
                }

                return mFormattingTable;
            }
        }
    }


    // ---------------------------------------------------------------------------
}
