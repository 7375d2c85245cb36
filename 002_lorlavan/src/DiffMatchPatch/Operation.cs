/*
 * Diff operation kinds; DELETE is 0, so an unset value reads as DELETE.
 */
namespace DiffMatchPatch
{
	public enum Operation
	{
		DELETE,
		INSERT,
		EQUAL
	}
}
