namespace SLF
{
	/// <summary>
	/// Value of a logged event; the TYPE_VALUE_* constant passed with it says which field counts.
	/// </summary>
	public struct CXValue
	{
		public int intValue;
		public long longValue;
		public double doubleValue;
	}
}
