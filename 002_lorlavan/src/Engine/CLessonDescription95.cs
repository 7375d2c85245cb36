/*
 * Parses lesson content made of a parameter line, instructions and a body, after first turning
 * each mSlash into a line break. ParseContent cuts off the parameters at mParamSeparator and the
 * instructions at mContentSeparator. The body left in mContent goes to ParseBeginContent, which
 * does nothing at this level. Parsing the instructions sets the target time and passes both
 * numeric values to the controller that the constructor built through GetController.
 */
using System;

namespace lorlavan.src.Engine
{
    //orange
    //normal probels, imported text
    public class CLessonDescription95 : CLessonDescription
    {
        private int mTargetTime;
        private int mPrevLesson;
        private int mNextLesson;

        public int pTargetTime { get { return mTargetTime; } }
        public int pPrevLesson { get { return mPrevLesson; } }
        public int pNextLesson { get { return mNextLesson; } }


        public CLessonDescription95()
            : base()
        {
        }

        public CLessonDescription95(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
            mLessonController = GetController();
            mLessonController.Init(0, "", this);
        }

        //virtual only to be replaced by the next description level
        public override CLessonController GetController()
        {
            return new CLessonController95();
        }


        //overriden
        protected override void ParseContent()
        {
            // Runs before the cuts, so the instructions and the body already contain real line
            // breaks.
            mContent = mContent.Replace(mSlash, Environment.NewLine);

            // If either separator is missing, IndexOf returns -1 and Substring throws; nothing in
            // this method catches it. Each cut skips three characters past its separator.
            int indexOfSplitter = mContent.IndexOf(mParamSeparator);
            string param = mContent.Substring(0, indexOfSplitter);
            mContent = mContent.Substring(indexOfSplitter + 3);
            ParseParamLine(param);

            indexOfSplitter = mContent.IndexOf(mContentSeparator);
            param = mContent.Substring(0, indexOfSplitter);
            mContent = mContent.Substring(indexOfSplitter + 3);
            base.SetLessonInstructions(param);

            ParseBeginContent();
        }


        protected void SetNumberVariables()
        {
            // The target time comes from the "attempts" parameter (mNumeric1); it and mNumeric2 go
            // to the controller as attempts and allowed errors.
            mTargetTime = mNumeric1;
            mLessonController.SetAttempts(mTargetTime, mNumeric2);
        }

        protected override void ParseInstructions()
        {
            SetNumberVariables();
        }

        /// <summary>
        /// A hook for subclasses to parse the body left in mContent.
        /// </summary>
        protected virtual void ParseBeginContent()
        {
        }
    }
}
