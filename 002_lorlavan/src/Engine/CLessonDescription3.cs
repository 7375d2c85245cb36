/*
 * Lesson description for the pattern lesson, built on CLessonDescription4, using the size of
 * CLesson300 and fixed headline texts, and driven by CLessonController11. Init adds a line count
 * read from mParamM. GetWrongTypedWords picks words to practise from the stored lesson log.
 */
using System.Collections.Generic;
using System.Linq;
using lorlavan.src.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine {
    public class CLessonDescription3 : CLessonDescription4 {
        protected const int CHAR_PER_LINE = 70;
        protected int mLinesCount;

        public CLessonDescription3() {
        }

        public CLessonDescription3(string content, CInfoPanel infoPanel, int type) {
             this.mWidth = CLesson300.LESSON_WIDTH;
             this.mHeight = CLesson300.LESSON_HEIGHT;
             
            this.mAttempts = new List<CAttempt>();
            this.mInfoPanel = new CInfoPanel();
            this.mType = type;

            this.mTimeout = TIMEOUT;


            this.mContent = content;
            this.mHeadline = "Patterns";
            this.mSubHeadline = "Cognitive training with pattern recognition";
            this.mDescription = "This lesson uses text of patterns, that you should remember and process. " +
                "These patterns are not to be independently written by fingers, but the patterns are words already known " +
                "from the lesson 3. This should improve your ability to, ... " +
                "and so on.";
         }

        public override CLessonController GetController() {
            return new CLessonController11();
        }

        public override void Init() {
            base.Init();
            // After base.Init, mParamM must hold a whole number or int.Parse throws; for example,
            // "4" gives four lines.
            this.mLinesCount = int.Parse(this.mParamM);
        }

        protected List<string> InitPatternsDEBUG() {
            return CLesson12.InitPatternsDEBUG();
        }

        protected override void ParseAttempts(string paramline) {
            base.ParseAttempts(paramline);
        }

        /// <summary>
        /// A log that is missing or belongs to another lesson is replaced by an empty one tagged
        /// with this lesson, and that log's GetWorst result is returned. For a matching log the
        /// single worst word is preferred, and GetWorst is used only when there is none.
        /// </summary>
        protected List<string> GetWrongTypedWords() {
            CLessonLogDB db = CLessonLogDB.LoadFromFile(CSettings.fileNameLog);
            if (db == null) {
                db = new CLessonLogDB();
                db.LessonId = this.mID;
                return db.GetWorst(this.mCharsToLearn);
            }

            if (db.LessonId != this.mID) {
                db = new CLessonLogDB();
                db.LessonId = this.mID;
                return db.GetWorst(this.mCharsToLearn);
            }

            string worstWord = db.GetWorstWord(this.mCharsToLearn);

            if (worstWord == null) {
                return db.GetWorst(this.mCharsToLearn);
            } else {
                var ret = new List<string>();
                ret.Add(worstWord);
                return ret;
            }
        }
    } // CLessonDescription3
} // namespace lorlavan.src.Engine
