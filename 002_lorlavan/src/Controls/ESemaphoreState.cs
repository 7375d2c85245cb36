/*
 * Three semaphore states; red is 0, so a default value reads as red.
 */
namespace lorlavan.src.Controls
{
	public enum ESemaphoreState
	{
		red,
		green,
		yellow
	}
}
