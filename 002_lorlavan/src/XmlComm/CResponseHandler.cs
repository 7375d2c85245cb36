using System.Xml;
using lorlavan.src.Engine;
using lorlavan.src.Log;
using lorlavan.src.LogIn;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Sends a request to the web service and handles its answer in the main window registered
    /// with CExercise.SetMainWindow.
    /// </summary>
    public class CResponseHandler {
        /// <summary>
        /// Blocks until the answer is handled. False when no answer came or it is no XML.
        /// </summary>
        public bool ProcessRequestSynchronously(string url, CXmlMessage message) {
            CMainWindow window = CExercise.pMainWindow;
            string answer = message.Send(url);
            if (answer == null)
                return false;

            EResponseType type;
            XmlElement root = CCommResponse.GetRootElement(answer, out type);
            if (root == null)
                return false;

            if (message.Stack.ProcessStack)
                CUserData.Instance().pStack.Push(message);

            switch (type) {
                case EResponseType.ACTION_SE:
                    // an exercise to practise: a lesson, an automatic lesson or a test run
                    CExercises exercises = new CExercises();
                    exercises.LoadFromElement(root);
                    return exercises.Count > 0 && LoadExercise(window, exercises[0]);

                case EResponseType.ACTION_SEND:
                    // a page to show
                    CWebUtils.ShowUrl(root.GetAttribute("url"), window);
                    return true;

                case EResponseType.DATA_PROFILE:
                    // the user's subject and lesson, whose next exercise is then asked for
                    CSubject.Instance().pId = int.Parse(root.GetAttribute("subject"));
                    CSubject.Instance().pLessonNumber = root.GetAttribute("lesson");
                    if (!window.LoadLesson())
                        FLog.Log(window, "No lesson to load for lesson " + CSubject.Instance().pLessonNumber);
                    return true;

                default:
                    CRespError error = new CRespError();
                    error.LoadFromElement(root);
                    window.ProcessDbError(error);
                    return true;
            }
        }

        /// <summary>
        /// Hands a lesson over to the main window: the lesson engine makes the exercise's lesson
        /// description and view, which the window shows with LoadView.
        /// </summary>
        private static bool LoadExercise(CMainWindow window, CExercise exercise) {
            FLog.Log(window, "Exercise of type " + exercise.pType + " received");
            LorlaVan.mCurrentExercise = exercise.GetIndex();
            window.LoadView(CLessonEngine.Instance.CreateView(exercise.pType, exercise.pContent, window.mInfoPanel1));
            return true;
        }
    }
}
