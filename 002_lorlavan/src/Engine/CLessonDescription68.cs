/*
 * Lesson description built on CLessonDescription2, with CLesson13's size, the caller's info panel
 * and content, and a line count from mParamM. It supplies CLessonController68 and limits the
 * console panel to that many lines.
 */
using System.Collections.Generic;
using lorlavan.src.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine {
    /// <summary>
    /// complex lesson desription. All lessons should
    /// be derived from CLeson description - this is requirement
    /// </summary> 
    public class CLessonDescription68 : CLessonDescription2 {
        public CLessonDescription68(string content, CInfoPanel infoPanel, int type) {
            this.mWidth = CLesson13.LESSON_WIDTH;
            this.mHeight = CLesson13.LESSON_HEIGHT;

            this.mAttempts = new List<CAttempt>();
            this.mInfoPanel = infoPanel;
            this.mType = type;
            this.mContent = content;
            this.ParseContent();
            this.mTimeout = TIMEOUT;
        }
        
        public override CLessonController GetController() {
            return new CLessonController68();
        }

        /// <summary>
        /// The panel passed in must be a CConsPanel; any other type gives null from the cast, and
        /// the call below then throws.
        /// </summary>
        public override void InitPatternControl(CScrollableRTB scrollableText) {
            var consPanel = scrollableText as CConsPanel;

            consPanel.SetMaxLines(this.mLinesCount, this.mAlreadyTypedText);
        }

        /// <summary>
        /// After base.ParseContent, mParamM must hold a whole number or int.Parse throws.
        /// </summary>
        protected override void ParseContent() {
            base.ParseContent();
            this.mLinesCount = int.Parse(this.mParamM);
        }

        protected override void ApplyPerfomanceVariable()
        {
        }
    } // CLessonDescription68
} // namespace lorlavan.src.Engine
