using System.Collections.Generic;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Size of the lesson 13 area.
    /// </summary>
    public static class CLesson13
    {
        public const int LESSON_WIDTH = 600;
        public const int LESSON_HEIGHT = 400;
    }

    /// <summary>
    /// Size of the lesson 300 area.
    /// </summary>
    public static class CLesson300
    {
        public const int LESSON_WIDTH = 800;
        public const int LESSON_HEIGHT = 600;
    }

    /// <summary>
    /// Lesson 12 helper.
    /// </summary>
    public static class CLesson12
    {
        /// <summary>
        /// Patterns to try a pattern lesson with.
        /// </summary>
        public static List<string> InitPatternsDEBUG()
        {
            return new List<string> { "asdf", "jkl", "fdsa", "lkj" };
        }
    }
}
