/*
 * Lesson outcomes; ok is 0, so a default-initialized result reads as ok.
 */
namespace lorlavan.src.Engine
{
	public enum ELessonResult
	{
		ok,
		unlistedAttempt,
		notFinished
	}
}
