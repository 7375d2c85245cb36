/*
 * A lesson controller whose Init override does not call the base and only stores the lesson
 * description in a protected field; the panel argument is ignored. ShowQuestionDialog answers
 * true.
 */
using lorlavan.src.Controls;

namespace lorlavan.src.Engine
{
    public class CLessonController12 : CLessonController
    {
        protected CLessonDescription mLessonDescription;

        public override void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            mLessonDescription = lessonDescription;
        }

        protected bool ShowQuestionDialog()
        {
            return true;
        }
    }
}
