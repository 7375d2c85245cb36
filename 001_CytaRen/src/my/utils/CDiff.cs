using System.Collections.Generic;
using CytaRen.CompareEngine;
using SLF.Algorithm;

namespace my.utils
{
	public static class CDiff
	{
		/// <summary>
		/// Common runs of equal words (exact comparer), ascending on both sides.
		/// </summary>
		public static List<CSubstringResult> DiffText( List<CWord> source, List<CWord> target )
		{
			return new diff_match_patch<CWord>( new CWordComparer() ).CalculateDiff( source, target );
		}
	}
}
