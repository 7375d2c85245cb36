/*
 * Runs the lesson with CLessonController7 and, while parsing the content, stores the lesson's
 * exercise file name in mExerciseFile.
 */
namespace lorlavan.src.Engine
{
    /// <summary>
    /// Lesson typed from a template; parameter "file" names its exercise file.
    /// </summary>
    public class CLessonDescription8 : CLessonDescription
    {
        public string mExerciseFile;

        public CLessonDescription8()
        {
        }

        public CLessonDescription8(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
        }

        public override CLessonController GetController()
        {
            return new CLessonController7();
        }

        protected override void ParseContent()
        {
            base.ParseContent();
            // Read after the base parse so the parameters of the content's parameter line are
            // included; null when "file" is absent.
            mExerciseFile = GetParam("file");
        }
    }
}
