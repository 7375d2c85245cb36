namespace lorlavan.src.Engine
{
    /// <summary>
    /// One attempt of a lesson (element of CLessonDescription.mAttempts).
    /// </summary>
    public class CAttempt
    {
    }
}
