namespace lorlavan.src
{
    /// <summary>
    /// A lesson of a course, listed by its name. pPatternText is the pattern text of the current
    /// show-mode lesson.
    /// </summary>
    public class CLesson
    {
        public string Name { get; set; }

        public static string pPatternText { get; set; }
    }
}
