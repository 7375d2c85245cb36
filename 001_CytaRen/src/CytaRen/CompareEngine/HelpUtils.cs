/*
 * Helpers for the compare engine. They walk a word list from an index to the nearest linked or
 * synced word, test whether a word boundary has shifted by one character, and colour a range of a
 * RichTextBox.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

namespace CytaRen.CompareEngine
{
	public static class HelpUtils
	{
		/// <summary>
		/// Steps from index in the given direction until it reaches a linked word and returns that
		/// word's partner. For a crossed word it returns the partner of the neighbour in the
		/// direction of travel. Returns null when it runs off the list.
		/// </summary>
		public static CWord FindNearWordInList( List<CWord> list, int index, EDirection direction )
		{
			int step = ( direction == EDirection.Right ? 1 : -1 );
			int current = index;
			while ( current >= 0 && current < list.Count )
			{
				if ( list[ current ].IsLinked() )
				{
					if ( list[ current ].IsCross() )
					{
						if ( direction == EDirection.Right )
						{
							return list[ current + 1 ].pLink;
						}
						else
						{
							return list[ current - 1 ].pLink;
						}
					}
					else
					{
						return list[ current ].pLink;
					}
				}
				current += step;
			}
			return null;
		}

		/// <summary>
		/// Like FindNearWordInList, but any sync type other than Null stops the walk, and the list
		/// word itself is returned.
		/// </summary>
		public static CWord FindNearestSyncWord( List<CWord> list, int index, EDirection direction )
		{
			int step = ( direction == EDirection.Right ? 1 : -1 );
			int current = index;
			while ( current >= 0 && current < list.Count )
			{
				if ( list[ current ].pSyncType != ESyncType.Null )
				{
					if ( list[ current ].IsCross() )
					{
						if ( direction == EDirection.Right )
						{
							return list[ current + 1 ];
						}
						else
						{
							return list[ current - 1 ];
						}
					}
					else
					{
						return list[ current ];
					}
				}
				current += step;
			}
			return null;
		}

		public static void HighlightInRTB( RichTextBox box, int start, int length, Color color )
		{
			if ( box == null )
			{
				return;
			}
			// Leaves the box's selection on the coloured range.
			box.SelectionStart = start;
			box.SelectionLength = length;
			box.SelectionBackColor = color;
		}

		/// <summary>
		/// Example: "ab","cd" against "a","bcd". Dropping the last character of "ab" gives "a",
		/// which matches target, so the result is true.
		/// </summary>
		public static bool IsMisplacedSeparator( string source, string source2, string target, string target2 )
		{
			if ( source == null || source2 == null )
			{
				return false;
			}
			string sourceLeftPart = source.Substring( 0, source.Length - 1 );
			string sourceRightPart = source2.Substring( 1 );

			return sourceLeftPart.Equals( target ) || sourceRightPart.Equals( target2 );
		}
	}
}
