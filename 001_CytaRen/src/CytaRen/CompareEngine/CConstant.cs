/*
 * Shared constants of the comparison engine: the characters that split text into words (among them
 * the pilcrow that marks line ends in typed text), two marker characters and one highlight colour
 * per error kind.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CytaRen.CompareEngine
{
	/// <summary>
	/// Word separators, marker characters and one background colour per error kind.
	/// </summary>
	public static class CConstant
	{
		/// <summary>
		/// A set gives a constant-time lookup for each character that is checked.
		/// </summary>
		public static readonly HashSet<char> pWordSeparators = new HashSet<char> { ' ', '\t', '\r', '\n', '¶' };

		public const char kSourceWordMisingChar = '_';
		public const char kSwappedWordChar = '~';

		public static readonly Color kTargetWordSuspiciousColor = Color.LightSalmon;
		public static readonly Color kSourceWordMisingColor = Color.LightSkyBlue;
		public static readonly Color kWordMismatchColor = Color.LightPink;
		public static readonly Color kSwappedWordColor = Color.Yellow;
		public static readonly Color kMissingSpaceColor = Color.LightGreen;
		public static readonly Color kDoubleSwappedWordColor = Color.Orange;
	}
}
