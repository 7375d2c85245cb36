/*
 * Sets up a lesson that types the whole imported text as one single step. Carriage returns are
 * removed and outer whitespace is trimmed, so the line breaks stay inside that step as newline
 * characters.
 */
using System.Collections.Generic;
using lorlavan.src.Controls;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Imported text typed as a whole, line breaks included.
    /// </summary>
    public class CLessonController95 : CLessonController
    {
        public override void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel)
        {
            base.Init(lessonDescription, lessonPanel);
            CViewLesson8 view = GetView(lessonPanel);
            InitInput(view.mInputTextControl12, view.mScrollableText1);
            mScrollableText = view.mScrollableText1;
            mSteps = new List<string> { lessonDescription.pContent.Replace("\r", "").Trim() };
            Next();
        }
    }
}
