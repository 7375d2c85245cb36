// Stand-in for the obfuscator's runtime class (outside code, not part of the product's source).
// It initialises nothing and decodes nothing: the product's string table is not part of this
// project, and the program embeds no assemblies, so the resolver that asks for a name finds none.
namespace eYO1TM7iGlKLL86lCw
{
	internal static class empvh6dZSo5pSUG8BZ
	{
		/// <summary>Module initialiser hook that every static constructor calls first: nothing to do.</summary>
		internal static void eZYQO1TMi()
		{
		}

		/// <summary>String table lookup: this stand-in holds no table, so it gives an empty string.</summary>
		internal static string eF0YZf0gO(int id)
		{
			return string.Empty;
		}
	}
}
