using lorlavan.src.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Pattern lesson: its steps are the patterns the web service keeps for the lesson.
    /// </summary>
    public class CLessonController13 : CLessonController
    {
        public override void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            base.Init(lessonDescription, lessonPanel);
            mSteps = CLesson13DB.GetPatterns(lessonDescription.pID).pPatterns;
        }
    }
}
