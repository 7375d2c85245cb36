/*
 * Parses content the same way as CLessonDescription4; its GetController override makes the base
 * constructor build a CLessonController41.
 */
namespace lorlavan.src.Engine
{
    public class CLessonDescription41 : CLessonDescription4
    {
        public CLessonDescription41(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
        }

        //overriden
        public override CLessonController GetController()
        {
            return new CLessonController41();
        }
    }
}
