using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using lorlavan.src.Controls;
using SLF;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Parsed configuration of one lesson. The content is "parameters@@@instructions@@@text", the
    /// parameters name=value pairs separated by ';' (m, attempts, errors, class, chars, ...).
    /// Each level picks its controller with GetController.
    /// </summary>
    public abstract class CLessonDescription
    {
        /// <summary>
        /// Time limit of a lesson step in seconds.
        /// </summary>
        protected const int TIMEOUT = 60;

        public Logger mLog = Logger.pInstance;
        public CLessonController mLessonController;
        /// <summary>
        /// Lesson class number (parameter "class") naming the class_N file.
        /// </summary>
        public object Class = "0";

        protected string mContent = "";
        protected string mParamSeparator = "@@@";
        protected string mContentSeparator = "@@@";
        protected string mSlash = "\\n";
        protected string mParamM;
        protected string mCharsToLearn = "";
        protected string mHeadline, mSubHeadline, mDescription, mInstructions;
        protected int mID = LorlaVan.mCurrentExercise, mLessonID = LorlaVan.mCurrentExercise;
        protected int mNumeric1, mNumeric2, mTimeout, mType, mWidth, mHeight;
        protected List<CAttempt> mAttempts = new List<CAttempt>();
        protected CInfoPanel mInfoPanel;
        private Dictionary<string, string> mParams = new Dictionary<string, string>();
        private bool mParsed;

        /// <summary>
        /// The lesson text once the content is parsed.
        /// </summary>
        public string pContent { get { return mContent; } }
        public int pType { get { return mType; } }
        public int pID { get { return mID; } }
        public int pTimeout { get { return mTimeout; } }

        public CLessonDescription()
        {
        }

        public CLessonDescription(string content, CInfoPanel infoPanel, int type)
        {
            mContent = content;
            mInfoPanel = infoPanel;
            mType = type;
            mTimeout = TIMEOUT;
        }

        public abstract CLessonController GetController();

        /// <summary>
        /// Parses the content once; the limits go to mLessonController (made here when missing).
        /// </summary>
        public virtual void Init()
        {
            if (mParsed)
                return;
            mParsed = true;
            if (mLessonController == null)
                mLessonController = GetController();
            int index = mContent.IndexOf(mParamSeparator);
            if (index >= 0)
                ReadParams(mContent.Substring(0, index));
            ParseContent();
            ParseInstructions();
        }

        /// <summary>
        /// Throws when the lesson cannot be parsed.
        /// </summary>
        public void ParameterCheck()
        {
            if (mContent == null)
                throw new ArgumentException(GetType().Name + ": the lesson has no content");
            Init();
        }

        public void Dump()
        {
            Console.WriteLine(GetType().Name + " type=" + mType + " id=" + mID + " M=" + mParamM + " timeout=" + mTimeout + " " + string.Join(";", mParams));
        }

        /// <summary>
        /// Shows the lesson text in the scrolling text.
        /// </summary>
        public virtual void InitPatternControl(CScrollableRTB scrollableText)
        {
            scrollableText.Init(mContent);
            scrollableText.Show();
        }

        public string GetParam(string name, string defaultValue = null)
        {
            string value;
            return mParams.TryGetValue(name, out value) ? value : defaultValue;
        }

        protected virtual void ParseContent()
        {
            mContent = mContent.Replace(mSlash, Environment.NewLine);
            int index = mContent.IndexOf(mParamSeparator);
            if (index < 0)
                return;
            ParseParamLine(mContent.Substring(0, index));
            mContent = mContent.Substring(index + mParamSeparator.Length);
            SetLessonInstructions(mContent);
        }

        protected virtual void ParseParamLine(string paramline)
        {
            ReadParams(paramline);
        }

        protected virtual void ParseInstructions()
        {
            mLessonController.SetAttempts(mNumeric1, mNumeric2);
        }

        /// <summary>
        /// Shows the instructions in the info panel. Given "instructions@@@text", the text becomes
        /// the content.
        /// </summary>
        protected void SetLessonInstructions(string text)
        {
            int index = text.IndexOf(mContentSeparator);
            if (index >= 0)
            {
                mContent = text.Substring(index + mContentSeparator.Length);
                text = text.Substring(0, index);
            }
            mInstructions = text;
            mInfoPanel.InitInstructions(text);
        }

        protected void MessageDebug(string message, string title)
        {
            mLog.Info(title + ": " + message);
        }

        private void ReadParams(string paramline)
        {
            foreach (Match match in Regex.Matches(paramline, @"(\w+)\s*=\s*([^;]*)"))
                mParams[match.Groups[1].Value.ToLower()] = match.Groups[2].Value.Trim();
            mParamM = GetParam("m", mParamM);
            Class = GetParam("class", "0");
            mCharsToLearn = GetParam("chars", "");
            int.TryParse(GetParam("attempts"), out mNumeric1);
            int.TryParse(GetParam("errors"), out mNumeric2);
        }
    }
}
