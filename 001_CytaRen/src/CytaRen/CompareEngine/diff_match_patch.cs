using System.Collections.Generic;
using SLF.Algorithm;

namespace CytaRen.CompareEngine
{
	/// <summary>
	/// Generic run diff: the longest common subsequence of two lists under the comparer, returned as
	/// runs of equal items in ascending order on both sides.
	/// </summary>
	class diff_match_patch<T> : IDiff<T>
	{
		readonly IEqualityComparer<T> mComparer;

		public diff_match_patch( IEqualityComparer<T> comparer )
		{
			mComparer = comparer;
		}

		public List<CSubstringResult> CalculateDiff( IList<T> first, IList<T> second )
		{
			int n = first.Count, m = second.Count;
			var lcs = new int[ n + 1, m + 1 ];
			for ( int i = n - 1; i >= 0; i-- )
				for ( int j = m - 1; j >= 0; j-- )
					lcs[ i, j ] = mComparer.Equals( first[ i ], second[ j ] ) ? lcs[ i + 1, j + 1 ] + 1 : System.Math.Max( lcs[ i + 1, j ], lcs[ i, j + 1 ] );

			// Walks forward and pairs the earliest items; on a tie the second list's item is skipped, so
			// an earlier item of the first list pairs with a later one of the second.
			var result = new List<CSubstringResult>();
			for ( int i = 0, j = 0; i < n && j < m; )
			{
				if ( mComparer.Equals( first[ i ], second[ j ] ) )
				{
					var last = result.Count > 0 ? result[ result.Count - 1 ] : null;
					if ( last != null && last.pSourceStart + last.pLength == i && last.pTargetStart + last.pLength == j )
						last.pLength++;
					else
						result.Add( new CSubstringResult( i, j, 1 ) );
					i++; j++;
				}
				else if ( lcs[ i + 1, j ] > lcs[ i, j + 1 ] )
					i++;
				else
					j++;
			}
			return result;
		}
	}
}
