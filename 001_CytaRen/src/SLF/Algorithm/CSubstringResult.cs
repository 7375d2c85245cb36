namespace SLF.Algorithm
{
	/// <summary>
	/// One common run: start in the first list, start in the second, length.
	/// </summary>
	public class CSubstringResult
	{
		public CSubstringResult( int sourceStart, int targetStart, int length )
		{
			pSourceStart = sourceStart;
			pTargetStart = targetStart;
			pLength = length;
		}

		public int pSourceStart { get; set; }
		public int pTargetStart { get; set; }
		public int pLength { get; set; }
	}
}
