/*
 * Lesson controller that moves through the base Next step on each Next click. Once Next reports no
 * further step, it enables the info panel and asks the panel whether to end the lesson. Results
 * are written only to the log file.
 */
using System.Windows;
using System.Collections.Generic;
using lorlavan.src.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine {
    public class CLessonController11 : CLessonController {
        protected CLessonDescription mLessonDescription;
        protected string mParamM;

        /// <summary>
        /// Init controller, parser and lesson's description.
        /// </summary>
        /// <param name="lessonDescription">description of actual lesson (parsed config file to 
        /// appropriate class)</param>
        public override void Init(CLessonDescription lessonDescription, CLessonPanel lessonPanel) {
            base.Init(lessonDescription, lessonPanel);
            this.mLessonDescription = lessonDescription;
        }


        public override void OnButtonNextClick(object sender, RoutedEventArgs e) {
            if (false == this.Next()) {
                this.mLessonPanel.GetInfoPanel().EnableIt();
                this.mLessonPanel.AskForLessonEnd();
            }
        }

        /// <summary>
        /// Only the result items are used; the next exercise and flag bit arguments are ignored
        /// here.
        /// </summary>
        protected override void SendResults(int nextExercise, List<CResultItem> resultItems, int setNthFlagBit) {
            CSettings.UpdateLogFile(resultItems);
        }
    } // CLessonController11

} // namespace lorlavan.src.Engine
