/*
 * Checks a user name and password against the users known to CUsers. On a match it opens
 * CMainWindow for that user and hides itself. The login button and the Enter key in the password
 * box both run the same check. Labels, the error text and the window icon follow the UI language
 * held by lorlavan.src.CLanguage.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

using System.IO;
using lorlavan.src;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// Interaction logic for CLoginWindow.xaml
    /// </summary>
    public partial class CLoginWindow : Window
    {
        public CLoginWindow()
        {
            InitializeComponent();
        }

        private void ProcessLogin()
        {
            // The button is disabled while the check runs, and both exit paths below enable it
            // again.
            mButtonLogin.IsEnabled = false;

            List<string> users = CUsers.GetUserNames();
            // IndexOf needs an exact, case-sensitive match of the whole name and returns -1 for an
            // unknown name.
            int index = users.IndexOf(mTextBoxName.Text);

            // An empty user list or an unknown name skips this block and shows the same error
            // label as a wrong password.
            if (users.Count > 0 && index > -1)
            {
                CUser user = new CUser();

                // The index found in GetUserNames is used in GetUsers, which assumes both lists
                // hold the users in the same order. The record is loaded with the grade held in
                // CUsers.mGrade.
                user.LoadUser(CUsers.GetUsers()[index], CUsers.mGrade);

                // Both fields are compared exactly, so a difference in case or in surrounding
                // spaces fails the login. The name is compared again against the record that was
                // actually loaded.
                if (mTextBoxName.Text == user.mUserName &&
                    mPasswordBox.Password == user.mPassword)
                {
                    CMainWindow window = new CMainWindow();
                    window.InitUser(CUsers.GetUsers()[index]);
                    window.Show();
                    // The login window is only hidden, not closed, so it stays alive behind the
                    // main window.
                    this.Visibility = System.Windows.Visibility.Hidden;

                    mButtonLogin.IsEnabled = true;
                    return;
                }
            }

            // Every kind of failure shows this same message, so the user is not told whether the
            // name or the password was wrong.
            mLabelError.Content = lorlavan.src.CLanguage.GetText(92, "CLoginWindow");
            mLabelError.Visibility = System.Windows.Visibility.Visible;

            mButtonLogin.IsEnabled = true;
        }

        private void mButtonLogin_Click(object sender, RoutedEventArgs e)
        {
            ProcessLogin();
        }

        private void ShowCourses()
        {
            this.Width += 300;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // SetTexts sets the minilogo icon first, so a flag set below stays in place.
            SetTexts();

            // Only German and Bulgarian get a flag icon; any other language keeps the minilogo
            // icon set in SetTexts.
            if (lorlavan.src.CLanguage.mUILanguage == "de-DE")
            {
                try
                {
                    var uri = new Uri(@"Images/germany.ico", UriKind.Relative);
                    this.Icon = BitmapFrame.Create(uri);
                }
                catch (Exception err)
                {
                }
            }
            else if (lorlavan.src.CLanguage.mUILanguage == "bg-BG")
            {
                try
                {
                    var uri = new Uri(@"Images/bulgaria.ico", UriKind.Relative);
                    this.Icon = BitmapFrame.Create(uri);
                }
                catch (Exception err)
                {
                }
            }
        }

        private void SetTexts()
        {
            this.mLabelEducation.Content = lorlavan.src.CLanguage.GetText(213, "CLoginWindow");
            this.mLabelYear.Content = lorlavan.src.CLanguage.GetText(215, "CLoginWindow");
            this.mLabeName.Content = lorlavan.src.CLanguage.GetText(1, "CLoginWindow");
            this.mLabelPasswordBox.Content = lorlavan.src.CLanguage.GetText(2, "CLoginWindow");
            this.mButtonLogin.Content = lorlavan.src.CLanguage.GetText(202, "CLoginWindow");
            this.checkBox1.Content = lorlavan.src.CLanguage.GetText(72, "CLoginWindow");

            // A missing or unreadable icon is ignored, and the window keeps its default icon.
            try
            {
                var uri = new Uri(@"Images/minilogo.ico", UriKind.Relative);
                this.Icon = BitmapFrame.Create(uri);
            }
            catch (Exception err)
            {
            }
        }


        private void mPasswordBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Pressing Enter in the password box submits the login exactly as a click on the
            // button does.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                ProcessLogin();
            }
        }
    }
}
