/*
 * Runs the startup window, which uses one list box, mListBoxCourses, for courses, lessons,
 * messages, update progress and error reports. Window_Loaded fetches server messages, compares the
 * program version with the server's, and either takes the update path or keeps the messages and
 * starts a pulsing start button when any are waiting. Clicking the frames downloads the user's
 * courses and progress graphs or clears the messages. Choosing a list line shows a course's
 * lessons, opens the login window or logs out. mMessages is shared by the load, update and frame
 * handlers, and many handlers clear and refill the list, so it shows only the last action.
 */
#pragma warning disable 1591        // Missing XML comment

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using lorlavan.src.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Dialogs
{
    public partial class CCoursesWindow
    {
        /// <summary>
        /// Pulse created by AnimateDiod. StopAnimationDiod does nothing while it is null.
        /// </summary>
        private Storyboard mStoryboard;
        private Storyboard mStoryboardButton;
        /// <summary>
        /// Server messages. Null until Window_Loaded's non-update branch sets it;
        /// DownloadButton_Click and mFrameDog_MouseLeftButtonDown read its first element.
        /// </summary>
        private List<CMessage> mMessages;
        /// <summary>
        /// Set from the server only in CheckForUpdates; false whenever that path has not run.
        /// </summary>
        private bool mNecessaryUpdate;

        public CCoursesWindow()
        {
            this.InitializeComponent();
            base.Loaded += new RoutedEventHandler(this.MainWindow_EvenLoaded);

            // Insert code required on object creation below this point.
            SetupSize();           
        }
        private void SetupSize()
        {
            mCanvas.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
            // The canvas spans the primary screen, minus 46 units of height; CRecordsWindow sizes
            // itself by the same rule.
            mCanvas.Height = System.Windows.SystemParameters.PrimaryScreenHeight - 46;

            mCanvasPhone.Visibility = Visibility.Hidden;
            mLabelErrLog.Visibility = Visibility.Hidden;

            // Looked up by name, so a template without the start button leaves the opacity as it
            // is instead of throwing.
            var element = mCanvas.FindName("imageStartButton") as Image;

            if (element != null)
            {
                element.Opacity = CGlobDefs.BUTTON_NORMAL_OPACITY;
            }
        }
        private void GetCLientInfo()
        {
            var clientPC = CClientPC.GetInstance();

            // A new WebBrowser control is created only to detect the browser type.
            clientPC.Browser = CSystemUtils.GetBrowserType(new WebBrowser());
            clientPC.OSVersion = CSystemUtils.GetWindowsVersion();
        }

        private void MainWindow_EvenLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckMultipleInstances();            
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            mListBoxCourses.Items.Clear();

            // get both updates and messages in one request
            CMessages messages = GetMessages(CGlobDefs.MESSAGE_MODE_STANDARD);

            // configuration has higher priority than update
            if (CheckNewVersionAvailable() && false == CUpdateConfigurator.LoadUpdatePending())
            {
                CheckForUpdates();
            }
            else
            {
                // mMessages are always processed first
                mMessages = messages != null ? messages.Messages : new List<CMessage>();

                CheckMinVersion();

                // With no messages, the client details are gathered and a fresh message store is
                // written.
                if (mMessages.Count == 0)
                {
                    GetCLientInfo();
                    var xmlMessage = CXmlStoreUtils.PrepareMessageStore();
                    CNorrolorCommUtils.WriteMessageStore(xmlMessage);                    
                }

                // Diod
                if (!mNecessaryUpdate && messages != null && messages.Messages.Count > 0)
                {
                    AnimateDiod();
                    mMessages = messages.Messages;

                    // remember that an update is pending
                    if (mMessages[0].MessageDownload != null)
                    {
                        CUpdateConfigurator.SetUpdatePending();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a message with a non-mandatory download entry. Only the message is returned; the
        /// CMessages list it is added to is not.
        /// </summary>
        private CMessage CreateDownloadMessage()
        {
            var message = new CMessage();

            var download = new CDownload();
            download.Source = @"http://downloads.example/files/LORLAVAN74401.EXE";
            download.Window = "lorlavan.download.CDownload";
            download.Number = "3";
            download.Mandatory = false;
            download.Status = "0";

            var messages = new CMessages();       // array
            message.MessageDownload = download;
            messages.Messages.Add(message);

            return message;
        }        
        /// <summary>
        /// Counts running processes with the program's base name, this one included, so more than
        /// one means another copy is running. If the lookup throws, the window continues as the
        /// only instance. On a second instance the list holds just one error line.
        /// </summary>
        private void CheckMultipleInstances()
        {
            bool secondInstance;

            try
            {
                Process[] processes = System.Diagnostics.Process.GetProcessesByName(CGlobDefs.ZAVVY_NO_VERSION_NAME);

                secondInstance = processes.Length > 1;
            }
            catch (Exception)
            {
                secondInstance = false;
            }

            if (secondInstance)
            {
                mListBoxCourses.Items.Clear();
                CListBoxItem item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
                item.Content = CStrResources.GetString(@"str003045");		// Je již spuštěna instance Zavvyuky
                mListBoxCourses.Items.Add(item);
            }
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (((ItemContainerGenerator)sender).Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                mListBoxCourses.SelectedIndex = 1; //fix bug in WPF which make the double click in ListBoxItem not working

                // other listBoxes has higher autom. selected priority
                CListBoxUtils.Select(mListBoxCourses, 0);
            }
        }
        private void mListBoxCourses_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectCourse();
        }
        /// <summary>
        /// Needs a selection. A null Tag reaches ProcessCourse as null and takes its logout branch.
        /// A line tagged with neither a course nor null (divider, update warning) does nothing. A
        /// lesson line of an opened course opens the login window, which opens the main window.
        /// </summary>
        private void SelectCourse()
        {
            if (mListBoxCourses.SelectedIndex >= 0)
            {
                var selected = (ListBoxItem)(mListBoxCourses.SelectedItem);

                if (selected.Tag != null && !(selected.Tag is CCourse))
                {
                    return;
                }

                var course = (CCourse)selected.Tag;

                // Lesson lines are built with their course, so a line whose text equals a lesson
                // name of that course is a lesson. The course title line and the HELP line fall
                // through to ProcessCourse, which rebuilds the same list.
                if (course != null && course.Items.Exists(lesson => lesson.Name == selected.Content as string))
                {
                    new CLoginWindow { Owner = this }.ShowDialog();
                    return;
                }
                ProcessCourse(course);
            }
        }
        /// <summary>
        /// A null course shows the dog frame, logs the user out and, in blind mode, disables this
        /// window. Otherwise the list is rebuilt from the course by CreateCourseListboxItem: a
        /// title line, a HELP line and one line per lesson, with a TEST divider before listed
        /// lesson numbers.
        /// </summary>
        private void ProcessCourse(CCourse course)
        {
            if (course == null)
            {
                mFrameDog.Visibility = Visibility.Visible;

                CUserController.Logout();
                
                // Both must hold: the blind-control bit for the courses window and the blind flag
                // of the raw configuration.
                if (CBlindControl.CheckControl(CGlobDefs.BLIND_CONTROL_VVYUKA_COURSES) && CRawConfig.Instance.FlagBlind)
                {
                    this.IsEnabled = false;
                    
                    // Control is done after logout, because disconnect to webServer must have already blind = false;
                    CBlindControl.SetWindowLastBlueIndex(3);
                    CBlindControl.RestoreInversion();
                }
            }
            else
            {
                mListBoxCourses.Items.Clear();
                var item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, false);
                item.Content = course.Name;
                mListBoxCourses.Items.Add(item);

                item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, false);
                item.Content = "HELP";
                mListBoxCourses.Items.Add(item);

                String lessonName = "";
                int nLesson = 0;

                foreach (CLesson lesson in course.Items)
                {
                    lessonName = lesson.Name;

                    if (++nLesson % 2 == 0)
                    {
                        // A substring test on the comma-ended list. Lessons 10, 20 and 30 match,
                        // and so does any number ending in one of them, such as 110.
                        if (CGlobDefs.NO_LESSONS_DIVIDER != null && CGlobDefs.NO_LESSONS_DIVIDER.Contains(nLesson + ","))
                        {
                            item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, false);
                            item.Content = CStrResources.GetString(@"str004046"); // "TEST";
                            // The divider tag is neither null nor a course, so SelectCourse
                            // ignores this line.
                            item.Tag = new CDividerEntries();
                            item.Foreground = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(CGlobDefs.LIST_COURSE_FACE_DIVIDER));
                            mListBoxCourses.Items.Add(item);

                            item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, false);
                            item.Content = lessonName;
                            mListBoxCourses.Items.Add(item);
                        }
                        else
                        {
                            item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, false);
                            item.Content = lessonName;
                            mListBoxCourses.Items.Add(item);
                        }
                    }

                    else
                    {
                        if (CGlobDefs.NO_LESSONS_DIVIDER != null && CGlobDefs.NO_LESSONS_DIVIDER.Contains(nLesson + ","))
                        {
                            item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, nLesson % 2 == 0);
                            item.Content = CStrResources.GetString(@"str004046"); // "TEST"
                            item.Tag = new CDividerEntries();
                            item.Foreground = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(CGlobDefs.LIST_COURSE_FACE_DIVIDER));
                            mListBoxCourses.Items.Add(item);

                            item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, nLesson % 2 == 0);
                            item.Content = lessonName;
                            mListBoxCourses.Items.Add(item);
                        }
                        else
                        {
                            item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, nLesson % 2 == 0);
                            item.Content = lessonName;
                            mListBoxCourses.Items.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hover colours: the records label turns the open-course blue on enter and goes back to
        /// black on leave, and the error-log label below does the same.
        /// </summary>
        private void mLabelRecords_MouseEnter(object sender, MouseEventArgs e)
        {
            mLabelRecords.Foreground = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(CGlobDefs.LIST_COURSE_FACE_OPEN));
        }
        private void mLabelRecords_MouseLeave(object sender, MouseEventArgs e)
        {
            mLabelRecords.Foreground = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(CGlobDefs.LIST_COURSE_FACE_NORMAL));
        }
        /// <summary>
        /// Modal, so this window waits until the records window is closed.
        /// </summary>
        private void mLabelRecords_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var recordsWindow = new CRecordsWindow();
            recordsWindow.Owner = this;
            recordsWindow.ShowDialog();
        }

        /// <summary>
        /// Replaces the list with an error report: a heading line, detail lines built from the
        /// version constants and the client PC, and a closing line. The same version, action,
        /// request and type are also serialized into a CMessage with an empty error list. That
        /// message is passed to CheckOut inside the delegate given to Connect.
        /// </summary>
        private void mLabelErrLog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mListBoxCourses.Items.Clear();
            CListBoxUtils.Select(mListBoxCourses, -1);
            var item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = CStrResources.GetString(@"str003035");		// Chyba v programu
            mListBoxCourses.Items.Add(item);

            CNorrolorCommUtils.Connect(delegate 
            {				
                var erMessage = new CMessage();
                erMessage.Version = CGlobDefs.ZAVVY_VERSION;
                erMessage.RoughVersion = CGlobDefs.ZAVVY_ROUGH_VERSION;
                erMessage.Action = CGlobDefs.ZAVVY_ACTION_UNKNOWN;

                var error = new CError();
                error.Type = CGlobDefs.ZAVVY_ERR_EXERCISE;
                error.Request = CGlobDefs.ZAVVY_ACTION_REQUEST;
                error.ErrorMessages = new List<CErrorMessages>();

                erMessage.MessageError = error;

                string xmlMessage = CXmlUtils.Serialize(erMessage);   // serializace objektu do xml

                CNorrolorCommUtils.CheckOut(xmlMessage);	
            });

            // Browser and OSVersion are filled by GetCLientInfo, which Window_Loaded calls only
            // when no messages arrived.
            var clientPC = CClientPC.GetInstance();

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"Version : " + CGlobDefs.ZAVVY_VERSION;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"Action : " + CGlobDefs.ZAVVY_ACTION_UNKNOWN;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"Request : " + CGlobDefs.ZAVVY_ACTION_REQUEST;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"Type : " + CGlobDefs.ZAVVY_ERR_EXERCISE;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"by " + clientPC.UserName;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"IP : 127.0.0.1";
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"Computer : " + clientPC.PCName;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"Browser : " + clientPC.Browser;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"Platform : Windows";
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"OS Version : " + clientPC.OSVersion;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = @"varResult64 : 123";
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            // Formatted with the current culture.
            item.Content = @"Time :" + DateTime.Now;
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(mListBoxCourses.Items.Count);
            item.Content = CStrResources.GetString(@"str002014");		        // ok
            mListBoxCourses.Items.Add(item);
        }
        private void mLabelErrLog_MouseEnter(object sender, MouseEventArgs e)
        {
            mLabelErrLog.Foreground = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(CGlobDefs.LIST_COURSE_FACE_OPEN));
        }
        private void mLabelErrLog_MouseLeave(object sender, MouseEventArgs e)
        {
            mLabelErrLog.Foreground = (System.Windows.Media.Brush)(new BrushConverter().ConvertFrom(CGlobDefs.LIST_COURSE_FACE_NORMAL));
        }

        /// <summary>
        /// The server's error detail is dropped. A null result means no messages, which
        /// Window_Loaded handles.
        /// </summary>
        private CMessages GetMessages(string mode)
        {
            CError error;

            return CNorrolorCommUtils.GetMessages(mode, out error);
        }

        private void mListBoxCourses_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SelectCourse();
            }
        }

        /// <summary>
        /// Always clears the selection. The frame is recoloured only when the system directory
        /// contains none of the three folder spellings.
        /// </summary>
        private void mFrameIZav_MouseEnter(object sender, MouseEventArgs e)
        {
            CListBoxUtils.Select(mListBoxCourses, -1);
            var systemDirectory = System.Environment.SystemDirectory;

            if (systemDirectory.Contains(CGlobDefs.DIR_SVYUKA_lower) || systemDirectory.Contains(CGlobDefs.DIR_SVYUKA_upper) || systemDirectory.Contains(CGlobDefs.DIR_SVYUKA_text))
            {
                return;
            }

            mFrameIZav.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.DeepSkyBlue);
            ((DropShadowEffect)(mFrameIZav.Effect)).Color = System.Windows.Media.Colors.Pink;
        }
        private void mFrameIZav_MouseLeave(object sender, MouseEventArgs e)
        {
            var systemDirectory = System.Environment.SystemDirectory;

            if (systemDirectory.Contains(CGlobDefs.DIR_SVYUKA_lower) || systemDirectory.Contains(CGlobDefs.DIR_SVYUKA_upper) || systemDirectory.Contains(CGlobDefs.DIR_SVYUKA_text))
            {
                return;
            }

            mFrameIZav.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Red);
            ((DropShadowEffect)(mFrameIZav.Effect)).Color = System.Windows.Media.Colors.DeepSkyBlue;
        }
        private void mFrameDog_MouseLeave(object sender, MouseEventArgs e)
        {
            if (mFrameDog.Visibility != Visibility.Hidden)
            {
                mFrameDog.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.DeepSkyBlue);
                ((DropShadowEffect)(mFrameDog.Effect)).Color = System.Windows.Media.Colors.Pink;
            }
        }
        /// <summary>
        /// Only a visible frame is recoloured. Enter turns the border red and leave turns it blue,
        /// the reverse of the IZav frame.
        /// </summary>
        private void mFrameDog_MouseEnter(object sender, MouseEventArgs e)
        {
            if (mFrameDog.Visibility != Visibility.Hidden)
            {
                mFrameDog.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Red);
                ((DropShadowEffect)(mFrameDog.Effect)).Color = System.Windows.Media.Colors.DeepSkyBlue;
            }
        }
        /// <summary>
        /// Clears the selection and hides the progress canvas. When the list has lines, the first
        /// message's marquee text decides: if it contains the resource text str002017 the process
        /// exits with code -1, otherwise the list is emptied. Unless the process exits, mMessages
        /// ends as a new empty list.
        /// </summary>
        private void mFrameDog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CListBoxUtils.Select(mListBoxCourses, -1);
            SetPhoneCanvasInvisible();

            if (mListBoxCourses.Items.Count > 0)
            {
                string msg = string.Empty;

                if (mMessages != null && mMessages.Count > 0)
                {
                    msg = mMessages[0].MessageMarquee.Text;
                }

                if (msg.Contains(CStrResources.GetString(@"str002017")))
                {
                    Environment.Exit(-1);
                }
                else
                {
                    mListBoxCourses.Items.Clear();
                }
            }

            mMessages = new List<CMessage>();
        }
        /// <summary>
        /// Syncs messages with the server, discarding the result, then fetches the user's courses.
        /// When courses arrive it loads the progress data, draws the yearly graph into mFrameDog,
        /// fills the progress bars and shows the graph canvas, then asks whether to go on; No stops
        /// before the course lines are built. Each course then becomes a line, except those of the
        /// dog-year category, which show the IZav frame and start the pulse.
        /// </summary>
        private void mFrameIZav_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mListBoxCourses.Items.Clear();
            CListBoxUtils.Select(mListBoxCourses, -1);
            SetPhoneCanvasInvisible();

            CError error;

            CNorrolorCommUtils.GetMessages(CGlobDefs.MESSAGE_MODE_STANDARD_SYNC, out error);

            CCourses courses = CNorrolorCommUtils.GetUserCoursesItems();

            //load date and default persentile
            if (courses != null && courses.Items != null)
            {
                CEvents actions = CNorrolorCommUtils.GetUserCoursesData(0);
                CProgressData.Instance().Load(actions);

                // Because this is true, the graph load below runs whatever DogYear returns, null
                // included.
                const bool EXISTS_BOTH = true;

                if (CProgressData.Instance().DogYear() == null || EXISTS_BOTH)
                {
                    CXAxisData grafData = new CXAxisData(0);
                    grafData.Parent = mFrameDog;

                    grafData.CurrentData = CProgressData.Instance().DogYear();
                    grafData.Load();
                }

                // Bars are looked up by name: ProgressBar1 to ProgressBar10, or mProgressBar1 to
                // mProgressBar10 when gOldView is set. A missing bar, or a term without courses,
                // is skipped.
                for (int k = 0; k < 10; k++)
                {
                    CProgressDataItem item = CProgressData.Instance().LongTerm(k);

                    if (item != null && item.Courses != null)
                    {
                        var elementName = CGlobDefs.gOldView == true ? "mProgressBar" + (k + 1) : "ProgressBar" + (k + 1);
                        var pb = mCanvasPhone.FindName(elementName) as CProgressBar;

                        if (pb != null)
                        {
                            pb.Fill(item);
                        }
                    }
                }

                CDataGraphControler gc = CProgressData.Instance().DataGraphControler();

                mCanvasPhone.Visibility = Visibility.Visible;
                gc.Draw(mCanvasPhone);

                MessageBoxResult result = MessageBox.Show(CStrResources.GetString(@"lgf017"), "Courses already downloaded", MessageBoxButton.YesNo);

                if (result == MessageBoxResult.No)
                {
                    return;
                }
            }

            if (courses == null || courses.Items == null)
            {
                return;
            }

            foreach (CCourse course in courses.Items)
            {
                if (course.Category != CGlobDefs.ZAVVY_ITEM_DOG_YEAR)
                {
                    var item = CListBoxUtils.CreateCourseListboxItem(mListBoxCourses.Items.Count, course, false);
                    item.Content = course.Name;
                    mListBoxCourses.Items.Add(item);
                }
                else
                {
                    mFrameIZav.Visibility = Visibility.Visible;
                    mFrameIZav.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Red);
                    ((DropShadowEffect)(mFrameIZav.Effect)).Color = System.Windows.Media.Colors.DeepSkyBlue;
                    AnimateDiod();
                }
            }

            if (courses.Items.Count > 0)
                CListBoxUtils.Select(this.mListBoxCourses, 0);
        }
        /// <summary>
        /// Takes ProcessCourse's logout branch, then selects the first list line.
        /// </summary>
        private void mLabelOk_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ProcessCourse(null);

            CListBoxUtils.Select(mListBoxCourses, 0);
        }

        /// <summary>
        /// Acts only when a storyboard exists. It then stops the pulse and hides imageDiod.
        /// </summary>
        private void StopAnimationDiod()
        {
            if (mStoryboard != null)
            {
                mStoryboard.Stop(this);
                imageDiod.Visibility = Visibility.Hidden;
            }
        }
        private void SetPhoneCanvasInvisible()
        {
            // While the pulse storyboard is running, its animated opacity takes precedence over
            // this local value.
            imageStartButton.Opacity = CGlobDefs.BUTTON_NORMAL_OPACITY;

            mCanvasPhone.Visibility = Visibility.Hidden;
            mCanvasPhone.Visibility = Visibility.Hidden;
        }
        private CMessages GetTestMessages()
        {
            return CNorrolorCommUtils.GetTestMessages();
        }
        /// <summary>
        /// WPF applies key frames in KeyTime order, not in the order they are added. With
        /// LENGTHSTEP_SLOW as s milliseconds, opacity rises to 1.0 at 5s, falls to 0.5 by 6s, holds
        /// until 7s, and then the cycle repeats forever.
        /// </summary>
        private void AnimateDiod()
        {
            const int FADEINTIME = 5;
            const int FADEOUTTIME = 6;
            const int STATIONERTIME = 7;

            // Create a storyboard to apply the animation.
            mStoryboard = new Storyboard();

            // Create a DoubleAnimation to fade the not selected option control
            DoubleAnimationUsingKeyFrames fadeInAnimation = new DoubleAnimationUsingKeyFrames();
            var stationaryFrame = new EasingDoubleKeyFrame();
            stationaryFrame.Value = CGlobDefs.BUTTON_NORMAL_OPACITY;
            stationaryFrame.KeyTime = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, STATIONERTIME * CControlAnimation.LENGTHSTEP_SLOW));
            fadeInAnimation.KeyFrames.Add(stationaryFrame);

            var fadeInFrame = new EasingDoubleKeyFrame();
            fadeInFrame.Value = 1.0;
            fadeInFrame.KeyTime = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, FADEINTIME * CControlAnimation.LENGTHSTEP_SLOW));
            fadeInAnimation.KeyFrames.Add(fadeInFrame);

            var fadeOutFrame = new EasingDoubleKeyFrame();
            fadeOutFrame.Value = CGlobDefs.BUTTON_NORMAL_OPACITY;
            fadeOutFrame.KeyTime = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, FADEOUTTIME * CControlAnimation.LENGTHSTEP_SLOW));
            fadeInAnimation.KeyFrames.Add(fadeOutFrame);
            Storyboard.SetTarget(fadeInAnimation, imageStartButton);

            Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath(Image.OpacityProperty));

            mStoryboard.RepeatBehavior = RepeatBehavior.Forever;
            mStoryboard.Children.Add(fadeInAnimation);
            // Controllable, so that StopAnimationDiod can stop it.
            mStoryboard.Begin(this, true);
        }
        /// <summary>
        /// Shows the OK label, asks the server whether the update is mandatory, and puts the window
        /// into update blind mode. Only when the first message carries a download with a source and
        /// automatic mode does it adjust the raw configuration, replace the list with a download
        /// line and run DownloadButton_Click directly.
        /// </summary>
        private void CheckForUpdates()
        {
            mLabelOk.Visibility = System.Windows.Visibility.Visible;
            mNecessaryUpdate = IsUpdateNecessary();		// this must be here, because IsUpdateNecessary works with server

            // rezim updatu, poustime jenom Label
            CUpdateConfigurator.ConfigureBlindMode(mLabelOk);

            if ( (mMessages != null) && (mMessages[0].MessageDownload != null) && (mMessages[0].MessageDownload.Source != null) && (mMessages[0].MessageDownload.Download == CGlobDefs.ZAVVY_DOWNLOAD_AUTO) )
            {
                var rawConfig = new CRawConfig();
                rawConfig.FixAccordingToUpdate();

                mListBoxCourses.Items.Clear();

                var item = CListBoxUtils.CreateErrorListboxItem(0);
                item.Content = CStrResources.GetString(@"str002006");		// Stahovani ze site
                mListBoxCourses.Items.Add(item);

                DownloadButton_Click(mLabelOk, new RoutedEventArgs());
            }
        }
        /// <summary>
        /// An optional update whose first message contains CONFIRM_UPDATE only clears the list and
        /// stops the pulse. Otherwise the server is asked again; a necessary update appends the
        /// progress lines. mMessages is then emptied and written out as the new message store, so
        /// those messages do not come back on the next load.
        /// </summary>
        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // User just doesn't want to update
            if (mNecessaryUpdate == false && mMessages[0].Message.Contains(CGlobDefs.ZAVVY_OPTION_CONFIRM_UPDATE))
            {
                // Don't write to file so will be showed again next time
                mListBoxCourses.Items.Clear();
                CListBoxUtils.Select(mListBoxCourses, 0);
                StopAnimationDiod();
                return;
            }

            if (IsUpdateNecessary())
            {
                ShowUpdateNecessary();
            }

            CListBoxUtils.Select(mListBoxCourses, 0);

            mMessages.Clear();
            StopAnimationDiod();

            // remove update from messages
            var xmlMessage = CXmlUtils.Serialize(mMessages);
            CNorrolorCommUtils.WriteMessageStore(xmlMessage);			// update mMessage.msg file
        }
        /// <summary>
        /// True when the server version is above the full version, or its tenth above the rough
        /// version. Server 252 gives 251 &lt; 252, so true; server 250 gives neither (251 &gt;= 250
        /// and 25 &gt;= 25). A negative answer logs the error and shows the error-log label, then
        /// yields false, since -1 / 10 is 0.
        /// </summary>
        private bool CheckNewVersionAvailable()
        {
            int version, roughVersion;
            int.TryParse(CGlobDefs.ZAVVY_VERSION, out version);
            int.TryParse(CGlobDefs.ZAVVY_ROUGH_VERSION, out roughVersion);		// 251 -> 25

            int serverVersion = 0;

            CError error;

            serverVersion = CNorrolorCommUtils.CheckVersion(out error);

            if (serverVersion < 0)
            {
                CApplicationLog.LogError("CheckNewVersionAvailable. Error on Server (C3A-001)", error);
                mLabelErrLog.Visibility = Visibility.Visible;
            }
            return (version < serverVersion || roughVersion < serverVersion / 10);
        }
        
        /// <summary>
        /// Asks the server on every call. A negative answer is logged and shows the error-log
        /// label; only a positive answer means the update is necessary.
        /// </summary>
        private bool IsUpdateNecessary()
        {
            CError error;
            
            int res = CNorrolorCommUtils.IsUpdateNecessary(out error);

            if (res < 0)
            {
                CApplicationLog.LogError("IsUpdateNecessary, Error on Server (C2D-001)", error);
                mLabelErrLog.Visibility = Visibility.Visible;
            }

            return res > 0;
        }
        private void CheckMinVersion()
        {
            // show error
            if (!CSystemUtils.InvokeCompareComponent("CheckConfigMinimalVersion"))
            {
                mListBoxCourses.Items.Clear();
                var item = CListBoxUtils.CreateErrorListboxItem(0);
                item.Content = CStrResources.GetString(@"str002041");		// Aktualizace   
                // The warning tag is neither null nor a course, so SelectCourse ignores this line.
                item.Tag = new CWarnEntries();
                mListBoxCourses.Items.Add(item);
            }

            return;
        }
        /// <summary>
        /// Appends the update progress lines without clearing the list, each created with index 0.
        /// The raw configuration is loaded and saved again between the fourth and the fifth line.
        /// </summary>
        private void ShowUpdateNecessary()
        {
            var item = CListBoxUtils.CreateErrorListboxItem(0);
            item.Content = CStrResources.GetString(@"str002041");		// Aktualizace
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(0);
            item.Content = CStrResources.GetString(@"str002006");		// Stahovani ze site
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(0);
            item.Content = CStrResources.GetString(@"str002007");		// Stahnuto
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(0);
            item.Content = CStrResources.GetString(@"str002008");		// Probiha aktualizace
            mListBoxCourses.Items.Add(item);

            var rawConfig = new CRawConfig();
            rawConfig.Load();
            rawConfig.Save();

            item = CListBoxUtils.CreateErrorListboxItem(0);
            item.Content = CStrResources.GetString(@"str002009");		// Proces aktualizace dokončen
            mListBoxCourses.Items.Add(item);

            item = CListBoxUtils.CreateErrorListboxItem(0);
            item.Content = CStrResources.GetString(@"str002060");  // Restartuji
            mListBoxCourses.Items.Add(item);
        }
        /// <summary>
        /// Unlike the IZav frame click, draws only when a graph controller exists.
        /// </summary>
        private void SetPhoneCanvasVisible()
        {
            // activate stage
            mCanvasPhone.Visibility = Visibility.Visible;

            CDataGraphControler dg = CProgressData.Instance().DataGraphControler();

            if (dg != null)
            {
                dg.Draw(mCanvasPhone);
            }
        }
    }
}
