/*
 * Command-line example of the comparison engine. The source file's text is passed as a string, the
 * typed file's text goes into a CMyRTB as the target, and CompareWithOrigin's figures and error
 * strings are printed before an HTML word report is written. It returns 1 on a wrong argument
 * count and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CytaRen.CompareEngine;
using CytaRen.RTB;

namespace CompareExample
{
    /// <summary>
    /// Compares a typed text with its source as the typing program does, prints the figures and
    /// writes the word report. Usage: CompareExample source.txt typed.txt report.html
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The WinForms RichTextBox controls need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("usage: CompareExample <source.txt> <typed.txt> <report.html>");
                return 1;
            }

            string source = File.ReadAllText(args[0]);
            var compare = new CompareComponent
            {
                pSourceRTB = new RichTextBox(),
                pTargetRTB = new CMyRTB { Text = File.ReadAllText(args[1]) }
            };

            compare.CompareWithOrigin(source, 1, true);
            Console.WriteLine("errors: " + compare.pErrorCount);
            Console.WriteLine("completeness: " + compare.pCompleteness);
            Console.WriteLine("raw keystrokes: " + compare.GetRawKeyStrokeSum());
            foreach (string error in compare.GetErrorStrings())
            {
                Console.WriteLine("  " + error);
            }

            string header = "<html><body><table>";
            CVisualizer.VisualizeInHTML(compare.pSegmentList, compare.pErrorCountingStyle, 10, args[2],
                                        new List<string>(), new List<string>(), header, DateTime.Now.ToString());
            Console.WriteLine("report: " + args[2]);

            // The character diff runs last because it changes the target box's text and replaces
            // the error count.
            compare.DiffCompare(source);
            Console.WriteLine("diff errors: " + compare.pErrorCount);
            return 0;
        }
    }
}
