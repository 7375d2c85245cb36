/*
 * Splits a lesson's content into a parameter line and instruction text, and passes the attempts
 * and error counts it finds to a controller. The constructor builds that controller through the
 * virtual GetController, so a subclass chooses its own. ParseContent cuts the content at the
 * separator. ParseParamLine finds each name=value pair and sends the attempt and error pairs to
 * ParseAttempts, which stores the values and calls SetAttempts. Each step logs a failure under the
 * type name, then rethrows it wrapped with its own title.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Text.RegularExpressions;

namespace lorlavan.src.Engine
{
    //желтое
    //блок случайных букв - удлиняется + исчезают следы допечатывания
    public class CLessonDescription4 : CLessonDescription
    {
        protected int mTimeLimit;
        protected int mKeyStrokesError;

        public int pTimeLimit { get { return mTimeLimit; } }
        public int pKeyStrokesError { get { return mKeyStrokesError; } }

        public CLessonDescription4()
            : base()
        {
        }

        public CLessonDescription4(string content, CInfoPanel infoPanel, int type)
            : base(content, infoPanel, type)
        {
            mLessonController = GetController();
            mLessonController.Init(0, "", this);
        }

        //virtual only to be replaced by the next description level
        public override CLessonController GetController()
        {
            return new CLessonController4();
        }


        //overriden
        protected override void ParseContent()
        {
            string logTitle = "Lession Description ParseContent";
            try
            {
                // If the separator is missing, IndexOf returns -1 and Substring throws. The cut
                // skips three characters: with the separator at index 20, the parameters are
                // characters 0 to 19 and the content resumes at 23.
                int indexOfSplitter = mContent.IndexOf(mContentSeparator);
                string param = mContent.Substring(0, indexOfSplitter);
                mContent = mContent.Substring(indexOfSplitter + 3);

                ParseParamLine(param);

                base.SetLessonInstructions(mContent);
            }
            catch (Exception e)
            {
                // A failure in ParseParamLine is wrapped there and then wrapped again here, once
                // per level.
                e.Log(this.GetType().Name, logTitle);
                throw new Exception(logTitle + " - failed", e);
            }
        }

        protected override void ParseParamLine(string paramline)
        {
            string logTitle = this.GetType().Name + " ParseParamLine";
            try
            {
                // For example, "attempts=3;errors=2" yields "attempts=3" and "errors=2". Neither
                // side may contain ';' or '=', so each match splits into exactly two parts.
                string pattern = @"\w[^;=]*=[^;=]*\w"; //allow for space before= and after =
                MatchCollection matches = Regex.Matches(paramline, pattern);


                for (int i = 0; i < matches.Count; i++)
                {
                    // Lower-casing makes names match regardless of case: "Attempts=3" becomes
                    // "attempts=3".
                    string paramLine = matches[i].Value.ToLower().Trim();
                    string[] nameValue = paramLine.Split('=');
                    string name = nameValue[0];
                    string value = nameValue[1];
                    // Only the attempts and errors pairs are handed on, whole; any other pair only
                    // writes a debug message.
                    if (name.Contains("attempt") || name.Contains("error"))
                    {
                        // ParseAttempts reruns the pattern on this single pair, so its loop runs
                        // once. A name such as "maxerrors" passes the Contains test but matches no
                        // case there, so it sets nothing.
                        ParseAttempts(paramLine);
                    }
                    else
                    {
                        //found something wrong, other data (variable) types are not supported yet
                        MessageDebug("Lesson description log: data type is not "+value, logTitle);
                    }
                }

            }
            catch (Exception e)
            {
                e.Log(this.GetType().Name, logTitle);
                throw new Exception(logTitle + " - failed", e);
            }
        }


        protected virtual void ParseAttempts(string paramline)
        {
            string logTitle = this.GetType().Name + " ParseAttempts";
            try
            {
                string pattern = @"\w[^;=]*=[^;=]*\w"; //allow for space before= and after =
                MatchCollection matches = Regex.Matches(paramline, pattern);

                for (int i = 0; i < matches.Count; i++)
                {
                    string paramLine = matches[i].Value.ToLower().Trim();
                    string[] nameValue = paramLine.Split('=');
                    string name = nameValue[0];
                    string value = nameValue[1];
                    switch (name)
                    {
                        case "attempts":
                            int resultValue;
                            // A value that is not a number leaves 0. Math.Abs turns "-3" into 3,
                            // and for int.MinValue it throws an OverflowException, which is logged
                            // and wrapped.
                            int.TryParse(value, out resultValue);
                            mTimeLimit = Math.Abs(resultValue);
                            break;
                        case "errors":
                            resultValue = 2;
                            int.TryParse(value, out resultValue);
                            mKeyStrokesError = Math.Abs(resultValue);
                            break;
                    }
                }

                // Runs once per pair. On a fresh object, "attempts=3;errors=2" calls
                // SetAttempts(3, 0) and then SetAttempts(3, 2).
                mLessonController.SetAttempts(mTimeLimit, mKeyStrokesError);
            }
            catch (Exception e)
            {
                e.Log(this.GetType().Name, logTitle);
                throw new Exception(logTitle + " - failed", e);
            }
        }
    }
}
