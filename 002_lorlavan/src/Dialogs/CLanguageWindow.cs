/*
 * Lets the user pick a UI language from a fixed list of three. The choice is applied by writing
 * its culture name to language.lng in the program directory and then restarting the program. Each
 * Dialogs.CLanguage item pairs a display name with that culture value. The combo box is bound to
 * mLanguages, so the selected index maps straight back into the collection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;

using System.IO;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// This CLanguage lives in the Dialogs namespace. It is a separate type from
    /// lorlavan.src.CLanguage, which supplies the UI texts.
    /// </summary>
    public class CLanguage
    {
        public string Name;

        string mName; // The display name of the language. E.g. English
        string mValue; // The value which the name maps to. E.g. en-GB

        public string pName
        {
            get { return mName; }
            set { mName = value; }
        }

        public string pValue
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public CLanguage(string name, string val)
        {
            mName = name;
            mValue = val;
        }
    }

    /// <summary>
    /// Interaction logic for CLanguageWindow.xaml
    /// </summary>
    public partial class CLanguageWindow : Window
    {
        /// <summary>
        /// The items are in the same order as the combo box entries, which lets buttonOK_Click use
        /// the selected index directly as an index into this collection.
        /// </summary>
        public ObservableCollection<CLanguage> mLanguages;

        public CLanguageWindow()
        {
            InitializeComponent();
        }

        private void InitLanguages()
        {
            // A new collection is built on each call, so calling this again does not duplicate the
            // entries.
            this.mLanguages = new ObservableCollection<CLanguage>();
            this.mLanguages.Add(new CLanguage("English", "en-GB"));
            this.mLanguages.Add(new CLanguage("Deutsch", "de-DE"));
            this.mLanguages.Add(new CLanguage("Българск", "bg-BG"));
            mComboBoxLanguages.ItemsSource = mLanguages;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitLanguages();
            // This must come after InitLanguages, because the ItemsSource has to exist first;
            // index 0 preselects English.
            mComboBoxLanguages.SelectedIndex = 0;

            // If the icon cannot be loaded, the exception is swallowed and the window keeps its
            // default icon.
            try
            {
                var uri = new Uri(@"Images/minilogo.ico", UriKind.Relative);
                this.Icon = BitmapFrame.Create(uri);
            }
            catch (Exception err)
            {
            }
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            int index = mComboBoxLanguages.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected; in that case nothing is written and
            // the program does not restart.
            if (index >= 0)
            {
                string lang = mLanguages[index].pValue;
                // The StreamWriter overwrites any existing file, leaving a single line such as
                // "de-DE". These are the same culture strings that CLoginWindow compares
                // CLanguage.mUILanguage against.
                StreamWriter writer = new StreamWriter(CFilesAndPaths.pProgramDirectory + @"\language.lng");
                writer.WriteLine(lang);
                writer.Close();
                // A new instance is started first, and then Exit(0) ends this one. The new
                // language therefore takes effect only through the restart.
                System.Diagnostics.Process.Start(CFilesAndPaths.pProgramDirectory + @"\lorlavan.exe");
                System.Environment.Exit(0);
            }
        }
    }
}
