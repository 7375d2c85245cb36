namespace CytaRen.Properties
{
	/// <summary>
	/// Texts of the HTML report.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// Closes the document that the caller's header opened.
		/// </summary>
		internal static readonly string kHtmlFooter = "</body>\r\n</html>\r\n";
	}
}
