using System.Collections.Generic;
using System.IO;
using System.Windows;
using lorlavan.src.Controls;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// Interaction logic for CWrongWordsWindow.xaml
    /// </summary>
    public partial class CWrongWordsWindow
    {
        /// <summary>
        /// Stays null when no word file exists yet.
        /// </summary>
        protected List<string> mWrongWords;

        public CWrongWordsWindow()
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            InitWrongWords();
        }
        private void cScrollableRTB1_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// When the file is missing, no words are loaded and a default store is written instead, so
        /// the next opening reads from the file.
        /// </summary>
        private void InitWrongWords()
        {
            mWrongWords = null;

            if (File.Exists(CDirectories.FILES + CGlobDefs.FILENAME_XMLWRONGWORD))
            {
                mWrongWords = CWrongWordUtils.GetWrongWords();		// load from file
            }
            else
            {
                var xmlMessage = CXmlStoreUtils.PrepareWordStore();
                CNorrolorCommUtils.WriteWordStore(xmlMessage);								// create default wrongword.xml 
            }
        }
        private void cWinFormsRTB1_Loaded(object sender, RoutedEventArgs e)
        {
            // One wrong word per row.
            if (mWrongWords != null)
                cWinFormsRTB1.Init(mWrongWords);
        }
    }
}
