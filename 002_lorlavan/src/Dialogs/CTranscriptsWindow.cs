/*
 * Lists the transcript XML files found in CFilesAndPaths.pTranscriptsDirectory and opens the
 * chosen one as a lesson in a new CMainWindow. Each entry shows the file name and a summary from
 * stextFeedback. The list is filled once when the window is initialized. The first item is
 * selected both then and again once the item containers have been generated. Enter or a double
 * click turns the selected item's text back into a path for CStundenDescriber.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// Interaction logic for CTranscriptsWindow.xaml
    /// </summary>
    public partial class CTranscriptsWindow : Window
    {
        public CTranscriptsWindow()
        {
            InitializeComponent();
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            this.LoadTranscripts();
            // The handler is attached after loading. It selects the first item again once the
            // containers exist.
            mListBox.ItemContainerGenerator.StatusChanged += new EventHandler(ItemContainerGenerator_StatusChanged);
        }

        private void LoadTranscripts()
        {
            // Clearing first keeps a repeated load from duplicating the entries.
            mListBox.Items.Clear();

            string directory = CFilesAndPaths.pTranscriptsDirectory;
            
            try
            {
                // Reads only *.xml files directly in the transcripts directory. Any exception ends
                // the scan and is logged and shown; items already added stay in the list.
                var files = Directory.GetFiles(directory, "*.xml");
                foreach (string file in files)
                {
                    FileInfo fInfo = new FileInfo(file);
                    if (fInfo.Exists)
                    {
                        // Each file is parsed in full just to build its summary. A file that fails
                        // to parse raises the exception that ends the scan.
                        stextFeedback feedback = new stextFeedback();
                        feedback.Load(file);

                        ListBoxItem item = new ListBoxItem();
                        item.Content = fInfo.Name + "; " + feedback.GetTextForListBox();
                        item.Tag = file;
                        this.mListBox.Items.Add(item);
                    }
                }
            }
            catch (Exception err)
            {
                err.Log(this.GetType().Name, "LoadTranscripts");
                MessageBox.Show(err.Message);
            }

            // Preselecting the first item lets Enter open a transcript without any click first.
            if ( this.mListBox.Items.Count > 0)
            {
                this.mListBox.SelectedIndex = 0;
            }
        }

        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if ((sender as ItemContainerGenerator).Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                if (mListBox.Items.Count > 0)
                {
                    mListBox.SelectedIndex = 0;
                }
            }
        }

        private void mListBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                SelectExercise();
            }
        }

        private void mListBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SelectExercise();
        }

        private void SelectExercise()
        {
            // With nothing selected, neither Enter nor a double click does anything.
            if (mListBox.SelectedItem == null)
            {
                return;
            }

            // The path is taken from the item's text. It must contain "lorlavan" followed later by
            // ".xml", otherwise Remove throws. For example, "x lorlavan.Transcripts.my file.xml;
            // y" becomes "lorlavan.Transcripts\my_file.xml".
            string file = mListBox.SelectedItem.ToString();
            file = file.Remove(0, file.IndexOf("lorlavan"));
            file = file.Remove(file.IndexOf(".xml"));
            file = file + ".xml";
            file = file.Replace("Transcripts.", "Transcripts\\");
            file = file.Replace(' ', '_');
            CStundenDescriber describer = new CStundenDescriber(file);

            // If the description is not valid, nothing happens and this window stays open.
            if (describer.IsValid())
            {
                CInfoPanel infoPanel = new CInfoPanel();
                // A fresh panel with its progress text cleared is handed to the new main window
                // along with the lesson.
                infoPanel.InitUserResults();

                CMainWindow window = new CMainWindow();
                window.InitLesson(describer, infoPanel, null);
                window.Show();
                // This window closes only after the lesson window has been shown.
                this.Close();
            }
        }
    }
}
