/*
 * Lesson description with the fixed size of CLesson13, a fresh info panel and the standard
 * timeout, whose controller is CLessonController13.
 */
using System.Collections.Generic;
using lorlavan.src.Controls;
using lorlavan.src.XmlComm;
using System;

namespace lorlavan.src.Engine {
    /// <summary>
    /// complex lesson desription. All lessons should
    /// be derived from CLeson description - this is requirement
    /// </summary> 
    public class CLessonDescription13 : CLessonDescription {
        public CLessonDescription13(string content, CInfoPanel infoPanel, int type) {
            this.mWidth = CLesson13.LESSON_WIDTH;
            this.mHeight = CLesson13.LESSON_HEIGHT;

            this.mAttempts = new List<CAttempt>();
            this.mInfoPanel = new CInfoPanel();
            this.mType = type;

            ParseContent();
            // The timeout is assigned after parsing, so ParseContent cannot rely on it.
            this.mTimeout = TIMEOUT;
        }

        public override CLessonController GetController() {
            return new CLessonController13();
        }

        /// <summary>
        /// Looks up the pattern set for mLessonID and writes only its pattern count to the console;
        /// the patterns themselves are not kept.
        /// </summary>
        protected override void ParseContent() {
            CLesson13DBPatterns db = CLesson13DB.GetPatterns(this.mLessonID);
            
            Console.Write(db.pPatterns.Count);
        }
    }
}
