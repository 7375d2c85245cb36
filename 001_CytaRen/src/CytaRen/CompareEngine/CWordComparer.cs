using System.Collections.Generic;

namespace CytaRen.CompareEngine
{
	/// <summary>
	/// Exact word comparer: two words are equal when their texts are equal.
	/// </summary>
	public class CWordComparer : IEqualityComparer<CWord>
	{
		public bool Equals( CWord x, CWord y )
		{
			return x.pWord == y.pWord;
		}

		public int GetHashCode( CWord obj )
		{
			return obj.pWord.GetHashCode();
		}
	}
}
