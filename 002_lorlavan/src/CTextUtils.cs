/*
 * Static text helpers for the lesson screens. They measure text width in two WPF ways, replace
 * text and reshape lesson text around the '@' markers from CGlobDefs, count a text's keystroke
 * score, and rework quotes and encoding in XML strings. The methods share no state.
 * GetKeyStrokesCount alone also reads the current course description.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using lorlavan.src.XmlComm;

namespace lorlavan.src
{
    public class CTextUtils
    {
        /***************************************************************
        * FONT WIDTH PART I - GlyphTypeface
        ***************************************************************/
        public static double MeasureTextWidth(GlyphTypeface glyphTypeface, double emSize, string s)
        {
            if (glyphTypeface == null)
            {
                return -1;
            }

            // For emSize 12: 1.1950 * 12 + 0.0727 = 14.4127, rounded to 14. Each glyph advance is
            // multiplied by this factor, and the final sum is divided by 100.
            double scaleFactor = Math.Round(1.1950 * emSize + 0.0727);

            // Every character is measured. A character missing from the glyph map takes glyph 0,
            // the font's missing-character glyph.
            int count = 0;
            // One slot per character. An empty string measures 0, and a null string fails here on
            // s.Length.
            ushort[] glyphIndexes = new ushort[s.Length];
            
            foreach (char c in s)
            {
                glyphTypeface.CharacterToGlyphMap.TryGetValue(c, out glyphIndexes[count++]);
            }

            int[] advance = new int[count];

            for (int i = 0; i < count; ++i)
            {
                // Rounded per character, so rounding errors add up with length: three advances of
                // 8.4 give 8 + 8 + 8 = 24, not 25.
                advance[i] = (int)(Math.Round(glyphTypeface.AdvanceWidths[glyphIndexes[i]] * scaleFactor));
            }

            double width = 0;

            foreach (int adv in advance)
            {
                width += adv;
            }

            return width / 100.0;
        }
        /// <summary>
        /// Finds the first match with culture-sensitive IndexOf, removes oldValue.Length characters
        /// there and inserts newValue: "a-b-c" with "-" and "+" gives "a+b-c". Without a match the
        /// original comes back. An empty oldValue matches at 0, so newValue is prepended.
        /// </summary>
        public static string ReplaceFirstOccurrance(string original, string oldValue, string newValue)
        {
            int place = original.IndexOf(oldValue);

            if (place < 0)
            {
                return original;
            }

            string result = original.Remove(place, oldValue.Length).Insert(place, newValue);

            return result;
        }

        /***************************************************************
        * FONT WIDTH PART II - FontFamily
        ***************************************************************/
        public static double MeasureTextWidth(string text, FontFamily fontFamily, int fontSize)
        {
            // Current culture, left-to-right, normal style, weight and stretch.
            // FormattedText.Width does not include trailing whitespace, so "ab " measures like
            // "ab".
            FormattedText ft = new FormattedText(text,
                                                System.Globalization.CultureInfo.CurrentCulture,
                                                System.Windows.FlowDirection.LeftToRight,
                                                new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                                                fontSize, System.Windows.Media.Brushes.Black);

            return ft.Width;
        }
        /// <summary>
        /// Encoding as ASCII turns every non-ASCII character into '?'. Reading the bytes back as
        /// UTF-8 leaves ASCII unchanged, and the text is returned as Base64: "é" becomes "?" and
        /// then "Pw==". The result is Base64, not XML.
        /// </summary>
        public static string XmlSanitarize(string xml)
        {
            // read it to memory
            byte[] bytes = Encoding.ASCII.GetBytes(xml);
            MemoryStream ms = new MemoryStream(bytes.Length);
            ms.Write(bytes, 0, bytes.Length);
            ms.Position = 0;

            // read it as text:
            StreamReader sr = new StreamReader(ms, Encoding.UTF8);
            byte[] textAsBytes = Encoding.UTF8.GetBytes(sr.ReadToEnd());

            // encode to base64
            return Convert.ToBase64String(textAsBytes, 0, textAsBytes.Length);
        }
        /// <summary>
        /// A flag starting true is kept while scanning: a quote right after '=' sets it, and any
        /// other quote flips it. If the flag is set and the eight characters starting ten positions
        /// back are " penData", the text is returned unchanged. Otherwise the replacements below
        /// run over the whole text.
        /// </summary>
        public static string ReplaceWrongQuotes(string content)
        {
            bool issue = true;
            char prevChar = ' ';
            StringBuilder res = new StringBuilder(content);

            for (int i = 0; i < content.Length; i++)
            {
                if (res[i] == '\"')
                {
                    if (prevChar != '=')
                    {
                        issue = !issue;
                    }
                    else
                    {
                        issue = true;
                    }
                }

                prevChar = content[i];

                if (true == issue && i > 10 && content.Substring(i - 10, 8) == " penData")
                {
                    return res.ToString();
                }
            }

            var doubleApostrophe_t = @""" ";
            var doubleApostrophe_t1 = @"""" + (char)13;

            var doubleApostrophe_1 = @" """;
            var doubleApostrophe = @""" """;

            // With Environment.NewLine as CR LF, a quote followed by a space and a line break
            // becomes the quote followed by CR alone.
            res.Replace(doubleApostrophe_t + Environment.NewLine, doubleApostrophe_t1);

            // Every space-quote becomes quote-space-quote. The loop below turns that triple back
            // into space-quote wherever an ASCII character precedes it.
            res.Replace(doubleApostrophe_1, doubleApostrophe);

            // Every ASCII character code, so empty content is handled as well.
            for (int i = 0; i < 128; ++i)
            {
                res.Replace((char)i + doubleApostrophe, (char)i + @" """);
            }

            return res.ToString();
        }

        /***************************************************************
        * FONT WIDTH PART III
        ***************************************************************/
        public static double MeasureTextHeight(FontFamily fontFamily, int fontSize)
        {
            return 10;
        }
        public static string GetInvertedText(string text)
        {
            return text;
        }
        public static void SaveXMLAction(XmlComm.Action action, XmlSerializer s)
        {
        }
        /// <summary>
        /// Returns 0 for null text, and also when the course description flag checked below is off.
        /// Otherwise it scores each line that a marker other than a tab ends, keeps the best score
        /// and scales it at the end. Markers at the very start set a bonus per line (markCounter);
        /// text after the last line-ending marker is not scored.
        /// </summary>
        public static int GetKeyStrokesCount(string text)
        {
            if (text == null) return 0;

            var res = 0.0;
            var markCounter = 0;
            var header = string.Empty;

            // select only 1 sentence
            var offset = 0;
            var compareHelper = text.ToUpper();
            var textoffset = string.Empty;

            // Reads up to four adjacent 3-character groups, at positions 0-2, 3-5, 6-8 and 9-11.
            // The first group that is not a marker ends the scan.
            for (int i = 0; i < 4; i++)
            {
                var group = string.Empty;
                var upperGroup = string.Empty;

                for (int l = 0; l < 3; l++)
                {
                    int j = i * 3 + l;

                    if (j >= text.Length)
                        break;

                    group += text[j];
                    upperGroup += compareHelper[j];
                }

                offset = i * 3 + 1; // corection to left 

                if (group == CGlobDefs.MARK_NBPS && upperGroup == CGlobDefs.MARK_NBPS)
                {
                    markCounter = markCounter + 1;
                    header = header + CGlobDefs.SUPER_REPSPACE_IN_STATISTIC;		// added to count
                }
                else if (group == CGlobDefs.MARK_NBPS_NOSPACE && upperGroup == CGlobDefs.MARK_NBPS_NOSPACE)
                {
                    markCounter = markCounter + 1;
                    header = header + CGlobDefs.SUPER_REPNOSPACE_IN_STATISTIC;		// added to count
                }
                else if (group == CGlobDefs.MARK_NEWLINE && upperGroup == CGlobDefs.MARK_NEWLINE)
                {
                    markCounter = markCounter + 1;
                    header = header + CGlobDefs.SUPER_REPNEWLINE_IN_STATISTIC;		// added to count
                }
                else if (group == CGlobDefs.MARK_NEWLINE2 && upperGroup == CGlobDefs.MARK_NEWLINE2)
                {
                    markCounter = markCounter + 1;
                    header = header + CGlobDefs.SUPER_REPNEWLINE_IN_STATISTIC;		// added to count
                }
                else
                {
                    if (offset > 1)
                    {
                        header = header + textoffset;		// append character to counter
                    }

                    break;			// end markers
                }
            }

            // Exactly four leading markers clear the bonus, while fewer keep it: "@! @! x" stops
            // at the group "x" with markCounter 2.
            if (markCounter == 4)
            {
                markCounter = 0;
            }
            else
            {
                header = "";
            }
            
            const string MARK_TAB = "\t";

            string[] allMarks = { CGlobDefs.MARK_NBPS, CGlobDefs.MARK_NBPS_NOSPACE, CGlobDefs.MARK_NEWLINE, CGlobDefs.MARK_NEWLINE2, MARK_TAB };
            // A tab counts as one character, the length of MARK_TAB.
            int tabSize = MARK_TAB.Length;
            if (CCourseDescription.Instance().PetrStude)
            {
                var lineHelper = new CLineHelper();

                for (int i = 0; i < text.Length; i++)
                {
                    char c = text[i];
                    // A mark is one of the whole marker strings starting here; the rest of its
                    // characters is skipped.
                    string mark = Array.Find(allMarks, m => string.CompareOrdinal(text, i, m, 0, m.Length) == 0);
                    if (mark == null)
                    {
                        lineHelper.Add();
                    }
                    else
                    {
                        // Skips the rest of the marker, so its characters are not counted as text;
                        // for "@n" this is one more position.
                        i += mark.Length - 1;
                        if (c == MARK_TAB[0])
                        {
                            lineHelper.Add(tabSize);
                        }
                        else                            // in case of newline inside, the current character is the line boundary
                        {
                            lineHelper.CharLast++;

                            // res keeps the longest line measured so far, both compared scaled.
                            res = Math.Max(res, lineHelper.CharCounter * CGlobDefs.SUPER_STANDARD_CHR_LINE + markCounter * CGlobDefs.SUPER_NONSTD_CHR_LINE);

                            lineHelper.CharLast--;
                            lineHelper.Zero();
                        }
                    }
                }
            }

            // The cast applies to res before the multiplication, so this is integer arithmetic. A
            // line of 12 characters with two leading markers scores 12 * 10 + 2 * 15 = 150, and
            // 150 * 10 / 100 = 15.
            return (int)res * 10 / 100;
        }        
        /********************************************************************
         * PrepareText
         * Lines are limited to about 50 chars, because no vertical scroll 
         * is in RichTextControl 
         */
        public static string PrepareText(string oldtext)
        {
            const string SPACE = " ";

            // CR LF is replaced before a lone LF, so a Windows line break becomes one space, not
            // two. A lone CR stays in the text.
            var text = oldtext.Replace("\r\n", " ");
            text = text.Replace("\t", " ");
            text = text.Replace("\n", " ");

            while (text.Contains("  "))
            {
                text = text.Replace("  ", " ");
            }

            var words = text.Split(' ');
            var newtext = new StringBuilder();

            int counter = 0;

            for (int i = 0; i < words.Length; i++)
            {
                newtext.Append(words[i]);

                counter = counter + words[i].Length + 1;
                // The break goes after the word that reaches 50, so a line can be longer than 50.
                // Five nine-letter words reach 5 * (9 + 1) = 50 and get MARK_NEWLINE2 after the
                // fifth. The result always ends with a space, after a word or after the marker.
                if (counter >= 50)
                {
                    newtext.Append(CGlobDefs.MARK_NEWLINE2 + SPACE);
                    counter = 0;
                }
                else
                {
                    newtext.Append(SPACE);
                }
            }

            return newtext.ToString();
        }
        public static string PrepareWordBreaks(string oldtext)
        {
            var text = oldtext.Replace("\r\n", CGlobDefs.MARK_NBPS);
            text = text.Replace("\r", CGlobDefs.MARK_NBPS);
            text = text.Replace("\n", CGlobDefs.MARK_NBPS);

            // At most two parts, with later markers kept inside the second: "ab\r\ncd\nef" becomes
            // "ab@! cd@! ef", splits into "ab" and "cd@! ef", and is returned as "ab cd@! ef".
            var parts = text.Split(new string[] { CGlobDefs.MARK_NBPS }, 2, StringSplitOptions.RemoveEmptyEntries);

            // With a single part the text is returned with its markers as they are.
            if (parts.Length == 1)
            {
                return text;
            }
            else
            {
                return parts[0] + CGlobDefs.SUPER_REPSPACE_IN_STATISTIC + parts[1];
            }
        }
    }
}
