namespace lorlavan.src.Engine
{
	/// <summary>
	/// String constants of the lesson texts.
	/// </summary>
	public static class CConstants
	{
		public const string EmptyString = "";
		/// <summary>
		/// Line separator of lesson texts, also taken as an Enter character.
		/// </summary>
		public const string NewLineString = "\n";
	}
}
