/*
 * Treats two words as similar when the characters a character diff finds in common make up at
 * least 30% of each word. One instance is created on the first GetComparer call and reused after
 * that.
 */
using System.Collections.Generic;

namespace CytaRen.CompareEngine
{
	public class CWordSimilarComparer : CWordComparer, IEqualityComparer<CWord>
	{
		private static CWordSimilarComparer mComparer;

		public bool Equals(CWord x, CWord y)
		{
			var engine = new DiffMatchPatch.diff_match_patch();
			var diff = engine.diff_main(x.pWord, y.pWord);

			int count = 0;
			foreach (var d in diff)
			{
				if (d.operation == DiffMatchPatch.Operation.EQUAL)
				{
					count += d.text.Length;
				}
			}
			// Example: "house" vs "mouse" share "ouse", so 4/5 = 0.8 on both sides and the words
			// count as similar. An empty word gives 0/0 = NaN, which fails the comparison.
			var ratioX = (float)count / x.pWord.Length;
			var ratioY = (float)count / y.pWord.Length;
			return ratioX >= kSimilarMatchBoundary && ratioY >= kSimilarMatchBoundary;
		}

		public static CWordSimilarComparer GetComparer()
		{
			if (mComparer == null)
			{
				mComparer = new CWordSimilarComparer();
			}
			return mComparer;
		}


		//class variables
		static readonly float kSimilarMatchBoundary = 0.3f;
	}
}
