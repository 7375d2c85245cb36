/*
 * Hosts the menu, an info panel and a content grid, and drives the app through LoadByContent.
 * LoadByContent sends a synchronous get_file request for a named content to the configured web
 * service, and CResponseHandler processes the response. Startup, the menus and LoadLesson all
 * route through it. LoadLesson first asks the database which mode the user is in and maps that to
 * lesson, auto_lesson or test_run. Views are swapped into the content grid by LoadView, and
 * closing is allowed only when the current info panel agrees.
 */
#pragma warning disable 1591

namespace lorlavan
{
    using System;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    using Microsoft.Win32;
    using lorlavan.src.Controls;
    using lorlavan.src.Engine;
    using lorlavan.src.Exceptions;
    using lorlavan.src.Log;
    using lorlavan.src.LogIn;
    using lorlavan.src.XmlComm;    

    /// <summary>
    /// Interaction logic for CMainWindow.xaml
    /// </summary>
    public partial class CMainWindow : Window
    {
        /// <summary>
        /// Static, so one command object serves every instance. Init binds it to
        /// ExitCommandExecuted, which closes the window.
        /// </summary>
        public static RoutedCommand ExitCommand = new RoutedCommand();

        // Fields
        private bool mInitialized = false;

        /// <summary>
        /// Becomes true only after Init has built the components and bound the exit command.
        /// </summary>
        internal bool pInitialized
        {
            get
            {
                return mInitialized;
            }
        }

        #region Common Methods

        /// <summary>
        /// Logs before Init so the separator header is the first entry of the session.
        /// </summary>
        public CMainWindow()
        {
            // Should be the first line
            FLog.Log(this, "\n\n\nBEGIN ========================================\n\nMain Window ctor");

            Init();
        }

        /// <summary>
        /// The lesson argument is not read. This path differs from the default constructor only by
        /// skipping the log header.
        /// </summary>
        public CMainWindow(string lesson)
        {
            Init();
        }

        #endregion

        #region Init Methods

        private void Init()
        {
            FLog.Log(this, "Main Window.Init()");

            InitializeComponent();

            // Stores this window statically, where CExercise.pMainWindow returns it. The most
            // recently initialized window replaces any earlier one.
            CExercise.SetMainWindow(this);

            // Binding executed methods to commands
            CommandBinding exitCommandBinding = new CommandBinding(ExitCommand,
                                    ExitCommandExecuted);
            CommandBindings.Add(exitCommandBinding);

            mInitialized = true;
        }

        /// <summary>
        /// Logs in the user of a CUsers.GetUsers() record and shows the name in the info panel.
        /// </summary>
        public void InitUser(string user)
        {
            // Loads the record using the static grade in CUsers and logs in by the record's user
            // name.
            src.CUser record = new src.CUser();
            record.LoadUser(user, src.CUsers.mGrade);
            src.CUserController.Login(record.mUserName);
            // The displayed name comes from CUserData rather than from the record, so it reflects
            // whatever the login stored there.
            mInfoPanel1.cProgressControl1.SetName(CUserData.Instance().UserFirstName + " " + CUserData.Instance().UserLastName);
        }

        /// <summary>
        /// Shows the lesson of a transcript: panel takes the place of the info panel and gets the
        /// lesson's number and text.
        /// </summary>
        public void InitLesson(src.CStundenDescriber describer, CInfoPanel panel, object extra)
        {
            // Swaps the panel in at the old panel's child index so its position among the grid
            // children is kept. If mInfoPanel1 is not a child, IndexOf gives -1 and RemoveAt
            // throws.
            int index = mGrid.Children.IndexOf(mInfoPanel1);
            mGrid.Children.RemoveAt(index);
            Grid.SetRow(panel, 1);
            mGrid.Children.Insert(index, panel);
            // Later calls (SetTexts, Window_Closing) then act on the new panel.
            mInfoPanel1 = panel;
            panel.SetWindow(this);
            panel.InitInstructions(describer.pText);
            panel.cProgressControl1.SetLessonNumber(describer.pLessonNumber);
        }
        #endregion

        #region Event Handlers

        #region Window Q-t
        private void ExitCommandExecuted(object sender,
                    ExecutedRoutedEventArgs e)
        {
            FLog.Log(this, "MainWindow.ExitCommandExecuted");

            this.Close();
        }

        #endregion

        /// <summary>
        /// Refreshes the info panel after the menu captions so its lesson info uses the new texts.
        /// </summary>
        private void SetTexts()
        {
            menuHelp.Header = CLang.GetString(44 /*"Help"*/);
            menuWrongWords.Header = CLang.GetString(8 /*"Wrong Words"*/);
            menuChangePassword.Header = CLang.GetString(46 /*"Change Password"*/);
            menuLogOut.Header = CLang.GetString(47 /*"Log Out"*/);
            menuChangeCourse.Header = CLang.GetString(1 /*"Change Course"*/);
            menuProtocol.Header = CLang.GetString(70 /*"Protocol"*/);

            // refresh lesson info by new texts
            if (mInfoPanel1 != null)
                mInfoPanel1.Refresh();
        }

        private void menuHelp_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "CMainWindow.menuHelp_Click");

            // Times the synchronous request and response handling for the log.
            DateTime start = DateTime.Now;

            LoadByContent("help");

            DateTime end = DateTime.Now;

            TimeSpan deltaT = end - start;

            FLog.Log(this, "CMainWindow.menuHelp_Click() -- ProcessTime = " + deltaT.TotalMilliseconds);
        }

        private void menuWrongWords_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "CMainWindow.menuWerrongWords_Click");

            // Resets the database connection before the wrong-words content is requested.
            CDbConnection.Instance().ResetConnection();

            LoadByContent("wrong_words");
        }

        private void menuChangePassword_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "CMainWindow.menuChangePassword_Click");

            new src.Dialogs.CPasswordWindow { Owner = this }.ShowDialog();
        }

        private void menuLogOut_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "CMainWindow.menuLogOut_Click");

            // No is the default button, so pressing Enter does not log out.
            MessageBoxResult result = MessageBox.Show(
                CLang.GetString(84 /*"Are you sure to log out?"*/),
                CLang.GetString(85 /*"Log Out"*/),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No);

            if (result == MessageBoxResult.Yes)
            {
                src.CUserController.Logout();
                LoadByContent("log_in");
            }
        }

        private void menuChangeCourse_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "==================================================");
            FLog.Log(this, "CMainWindow.menuChangeCourse_Click");
        
            ChangeCourse();
            
        }

        /// <summary>
        /// Rereads the subject id before resetting the connection, so the lesson request is made
        /// for the new course.
        /// </summary>
        internal void ChangeCourse()
        {
            // Read new course number from ini file 
            CSubject.Instance().ReinitializeFromIniFile();
            
            CDbConnection.Instance().ResetConnection();
        
            LoadByContent("lesson");
        }

        private void LoadByContent(string content)
        {
            FLog.Log(this, "CMainWindow.LoadByContent(\"" + content + "\")");

            // Clears the user data stack before each request.
            CUserData.Instance().ClearStack();

            CXmlMessage action = new CXmlMessage(EActionType.GetResponse);
            // Stack processing is turned off for this message.
            action.Stack.ProcessStack = false;

            action.Add(new CXmlActionParam("request", "get_file"));
            action.Add(new CXmlActionParam("content_type", "xml"));
            action.Add(new CXmlActionParam("content", content));
            // "1" asks for the content to start automatically.
            action.Add(new CXmlActionParam("autoGo", "1" /*auto go*/));
            action.Add(new CXmlActionParam("first_name", CUserData.Instance().UserFirstName));
            action.Add(new CXmlActionParam("second_name", CUserData.Instance().UserLastName));

            // Blocks the UI thread until the response is handled. A false result shows an error
            // box; no exception is raised.
            CResponseHandler responseHandler = new CResponseHandler();
            
            // Send request
            if (responseHandler.ProcessRequestSynchronously(CSettings.Instance().pWebService, action) == false)
            {
                MessageBox.Show("Communication error!", "Main Window", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Invoke at Background priority returns only after the dispatcher has run pending work of
        /// higher priority, such as layout, rendering and input. This lets the UI catch up in the
        /// middle of a long operation.
        /// </summary>
        public void ClearMessagePump()
        {
            // Qualified because lorlavan.src.XmlComm also defines a class named Action.
            Dispatcher.Invoke(DispatcherPriority.Background, new System.Action(delegate { }));
        }

        public bool LoadLesson()
        {
            return LoadLesson("lesson");
        }

        /// <summary>
        /// Reads the subject and lesson from CSubject and returns true only when a content was
        /// requested. For example, CurrentMode 2 with SecondMode 3 loads test_run. Mode values 1, 2
        /// and 3 map to lesson, auto_lesson and test_run.
        /// </summary>
        public bool LoadLesson(string lesson)
        {
            int subjectId = CSubject.Instance().pId;
            string lessonNum = CSubject.Instance().pLessonNumber;

            // 0: no subject is configured.
            if (subjectId == 0)
                return false;

            CDbConnection dbConnection = CDbConnection.Instance();

            // Wait database connection
            if (ConnectionState.Open != 
                    dbConnection.WaitNewConnectionState(ConnectionState.Open))
                return false;

            // getting information about lesson progress status;
            CLessonProgressModeInfo lessonInfo = dbConnection.GetLessonProgressMode(
                            CUserData.Instance().UserId, subjectId, lessonNum);

            // unknown lesson number
            if (lessonInfo == null)
            {
                return false;
            }

            // on last lesson is over
            if (lessonInfo.CurrentMode == 0)
            {
                // Mode 0 alerts and then falls through every later check to return false.
                CAlert.Alert(125 /*"Congratulations!"*/,
                            126 /*"You're brilliant! You've completed all of lessons!"*/,
                            57 /*"Рекомендация"*/, this);
            }

            // No performed lessons
            if (lessonInfo.CurrentMode == 1)  
            {
                switch (lessonInfo.FirstMode)
                {
                    case 1:
                        {
                            LoadByContent("lesson");
                            return true;
                        }
                    case 2:
                        {
                            LoadByContent("auto_lesson");
                            return true;
                        }
                    case 3:
                        {
                            LoadByContent("test_run");
                            return true;
                        }
                    default:
                        {
                            FLog.Log(this, "INVALID MODE! 0");

                            return false;
                        }
                }
            }

            if (lessonInfo.CurrentMode == 2)
            {
                switch (lessonInfo.SecondMode)
                {
                    case 1:
                        {
                            LoadByContent("lesson");
                            return true;
                        }
                    case 2:
                        {
                            LoadByContent("auto_lesson");
                            return true;
                        }
                    case 3:
                        {
                            LoadByContent("test_run");
                            return true;
                        }
                    default:
                        {
                            FLog.Log(this, "INVALID MODE! 1");

                            return false;
                        }
                }
            }


            if (lessonInfo.CurrentMode == 3)
            {
                switch (lessonInfo.ThirdMode)
                {
                    case 1:
                        {
                            LoadByContent("lesson");
                            return true;
                        }
                    case 2:
                        {
                            LoadByContent("auto_lesson");
                            return true;
                        }
                    case 3:
                        {
                            LoadByContent("test_run");
                            return true;
                        }
                    default:
                        {
                            FLog.Log(this, "INVALID MODE! 2");

                            return false;
                        }
                } // end switch
            }     // end if (lessonInfo.CurrentMode == 3)
        
            // Reached for any CurrentMode outside 1 to 3.
            return false;
        }


        internal void ProcessDbError(CRespError error)
        {
            // Shows the error's code and message as an alert owned by this window.
            CAlert.Alert((uint)error.GetErrorCode(), error.Message, this);
        }


        /// <summary>
        /// Removes only the first child, so the grid holds at most one view as long as views are
        /// added only through here.
        /// </summary>
        public void LoadView(UserControl view)
        {
            FLog.Log(this, "LoadView Started: " + view.GetType());
            
            if (mContentGrid.Children.Count > 0)
                mContentGrid.Children.RemoveAt(0);

            mContentGrid.Children.Add(view);

            FLog.Log(this, "LoadView Finished: " + view.GetType());
        }

        /// <summary>
        /// Asks for confirmation and returns the menu item's Tag on OK, or null on Cancel. The
        /// sender is taken to be a MenuItem.
        /// </summary>
        private string ChooseDlg(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "MainWindow.ChooseDlg started");

            MenuItem menuItem = sender as MenuItem;

            MessageBoxResult result = MessageBox.Show("Call load " + menuItem.Tag, "MainWindow", MessageBoxButton.OKCancel, MessageBoxImage.Question);

            if (result == MessageBoxResult.OK)
                return (string)menuItem.Tag;
            else
                return null;
        }

        public bool ShowQuestionDialog(string question)
        {
            // True only for OK. Closing the box counts as Cancel.
            return (MessageBoxResult.OK == MessageBox.Show(question, "Окно зовнішнього перегляду", MessageBoxButton.OKCancel, MessageBoxImage.Question ));
        }

        private void LoadNextLessonDEBUG()
        {
            LoadLesson();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "MainWindow.Window_Loaded()");

            // SkipLogin in App.config chooses between the welcome content and the login content.
            if (CSettings.Instance().pSkipLogin == false)
                LoadByContent("log_in");
            else
                LoadByContent("welcome");
        }

        private void menuSettings_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "MainWindow.menuSettings_Click()");

            new src.Dialogs.CSettingsWindow { Owner = this }.ShowDialog();
        }

        // Primly log only this window
        private string LogUiElement(UIElement el)
        {
            // Builds a one-line summary of visibility, render size, IsVisible and IsArrangeValid.
            // A null element gives a fixed text.
            string ret = "";

            if (el == null)
                return "Elem is null";

            ret += "v=(" + el.Visibility.ToString() + ") ";
            ret += "h=(" + el.RenderSize.Height.ToString() + ") ";
            ret += "w=(" + el.RenderSize.Width.ToString() + ") ";
            ret += "l=(" + el.IsVisible.ToString() + ") ";
            ret += "a=(" + el.IsArrangeValid.ToString() + ") ";
            ret += "operation=" + el.ToString() + " ";

            return ret;
        }

        /// <summary>
        /// Logs the main layout parts between start and end markers.
        /// </summary>
        internal void DebugLog()
        {
            FLog.Log(this, "======================= DebugLog - START =========================");
            FLog.Log(this, "mGrid            " + LogUiElement(mGrid));
            FLog.Log(this, "menu1            " + LogUiElement(menu1));
            FLog.Log(this, "mInfoPanel1      " + LogUiElement(mInfoPanel1));
            FLog.Log(this, "mContentGrid     " + LogUiElement(mContentGrid));
            FLog.Log(this, "======================= DebugLog - END =========================");
        }

        private void menuQuit_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "MainWindow.menuQuit_Click");

            this.Close();
        }

        private void menuProtocol_Click(object sender, RoutedEventArgs e)
        {
            FLog.Log(this, "menuProtocol_Click");

            LoadByContent("protocol");
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
      

        private void Window_Activated(object sender, EventArgs e)
        {
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancels closing when the current info panel refuses. That panel may have been
            // replaced by InitLesson.
            e.Cancel = !mInfoPanel1.CanCloseWindow();
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            // The handle exists only from SourceInitialized onward.
            long hWnd = helper.Handle.ToInt64();
            FLog.Log(this, "Source Init");
        }

        #endregion        
    }
}

#pragma warning restore 1591
