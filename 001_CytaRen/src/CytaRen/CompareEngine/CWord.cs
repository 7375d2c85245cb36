using System.Drawing;
using System.Windows.Forms;

namespace CytaRen.CompareEngine
{
	/// <summary>
	/// One word of a compared text with the separator run after it, its offset in the segment text
	/// and its place in the word list; linked both ways to its partner in the other text.
	/// </summary>
	public class CWord
	{
		bool mCross;

		public CWord( string word, string separator, int textPosition, int index )
		{
			pWord = word;
			pSeparator = separator;
			pTextPosition = textPosition;
			pIndex = index;
			pSyncType = ESyncType.Null;
		}

		public string pWord { get; private set; }
		public string pSeparator { get; set; }
		public int pTextPosition { get; private set; }
		public int pIndex { get; private set; }
		public CWord pLink { get; private set; }
		public ESyncType pSyncType { get; private set; }
		public bool pCheckedWord { get; set; }

		/// <summary>
		/// Links this word and other both ways; earlier partners of either are unlinked.
		/// </summary>
		public void Sync( CWord other, ESyncType type )
		{
			Unlink();
			other.Unlink();
			pLink = other;
			other.pLink = this;
			pSyncType = other.pSyncType = type;
		}

		/// <summary>
		/// Unlinks this word and its partner and clears their crossing mark.
		/// </summary>
		public void ResetWordSync()
		{
			if ( pLink != null )
				pLink.mCross = false;
			mCross = false;
			Unlink();
		}

		void Unlink()
		{
			if ( pLink != null && pLink.pLink == this )
			{
				pLink.pLink = null;
				pLink.pSyncType = ESyncType.Null;
			}
			pLink = null;
			pSyncType = ESyncType.Null;
		}

		public bool IsLinked() { return pLink != null; }
		public bool IsPerfectLinked() { return pLink != null && pSyncType == ESyncType.Perfect; }
		public bool IsCross() { return mCross; }

		/// <summary>
		/// Marks this word and its partner as part of a crossing (swapped pair).
		/// </summary>
		public void SetPairCross()
		{
			mCross = true;
			if ( pLink != null )
				pLink.mCross = true;
		}

		public override string ToString() { return pWord + pSeparator; }

		int SeparatorStart { get { return pTextPosition + pWord.Length; } }

		public void Highlight( RichTextBox box, int offset, Color color ) { HelpUtils.HighlightInRTB( box, offset + pTextPosition, pWord.Length, color ); }
		public void HighlightSeparator( RichTextBox box, int offset, Color color ) { HelpUtils.HighlightInRTB( box, offset + SeparatorStart, pSeparator.Length, color ); }
		public void HighlightFirstChar( RichTextBox box, int offset, Color color ) { HelpUtils.HighlightInRTB( box, offset + pTextPosition, 1, color ); }
		public void HighlightLastChar( RichTextBox box, int offset, Color color ) { HelpUtils.HighlightInRTB( box, offset + SeparatorStart - 1, 1, color ); }
		public void HighlightLastSeparatorChar( RichTextBox box, int offset, Color color ) { HelpUtils.HighlightInRTB( box, offset + SeparatorStart + pSeparator.Length - 1, 1, color ); }

		public void Highlight( int[] formattingTable, int offset, int fmtIndex ) { Fill( formattingTable, offset + pTextPosition, pWord.Length, fmtIndex ); }
		public void HighlightSeparator( int[] formattingTable, int offset, int fmtIndex ) { Fill( formattingTable, offset + SeparatorStart, pSeparator.Length, fmtIndex ); }
		public void HighlightFirstChar( int[] formattingTable, int offset, int fmtIndex ) { Fill( formattingTable, offset + pTextPosition, 1, fmtIndex ); }
		public void HighlightLastChar( int[] formattingTable, int offset, int fmtIndex ) { Fill( formattingTable, offset + SeparatorStart - 1, 1, fmtIndex ); }

		/// <summary>
		/// Writes fmtIndex into the table for the given range; positions outside the table are skipped.
		/// </summary>
		static void Fill( int[] table, int start, int length, int fmtIndex )
		{
			for ( int i = System.Math.Max( start, 0 ); i < start + length && i < table.Length; i++ )
				table[ i ] = fmtIndex;
		}
	}
}
