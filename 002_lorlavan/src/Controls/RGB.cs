/*
 * Three colour channels plus Original; Blue is 0 and the default.
 */
namespace lorlavan.src.Controls
{
	public enum RGB
	{
		Blue,
		Green,
		Red,
		Original
	}
}
