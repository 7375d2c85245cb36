using System;
using System.IO;
using System.Xml.Linq;

namespace lorlavan.src
{
    /// <summary>
    /// The lesson of a transcript file in the transcripts directory:
    /// &lt;Transcript Lesson="12" Title="..."&gt;lesson text (markup)&lt;/Transcript&gt;.
    /// The transcripts window names "lorlavan.Transcripts.x.xml" as "lorlavan.Transcripts\x.xml".
    /// </summary>
    public class CStundenDescriber
    {
        public string pLessonNumber { get; private set; }
        public string pTitle { get; private set; }
        public string pText { get; private set; }

        protected CStundenDescriber()
        {
        }

        public CStundenDescriber(string file)
        {
            Read(Path.Combine(CFilesAndPaths.pTranscriptsDirectory, file.Replace('\\', '.')));
        }

        /// <summary>
        /// A missing or unreadable file leaves the lesson invalid.
        /// </summary>
        protected void Read(string path)
        {
            try
            {
                XElement root = XDocument.Load(path).Root;
                if (root.Name == "Transcript")
                {
                    pLessonNumber = (string)root.Attribute("Lesson");
                    pTitle = (string)root.Attribute("Title");
                    pText = string.Concat(root.Nodes());
                }
            }
            catch (Exception)
            {
            }
        }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(pLessonNumber) && !string.IsNullOrEmpty(pText);
        }
    }

    /// <summary>
    /// One transcript file (full path) summed up for the transcripts list.
    /// </summary>
    public class stextFeedback : CStundenDescriber
    {
        public void Load(string file)
        {
            Read(file);
        }

        public string GetTextForListBox()
        {
            return IsValid() ? pTitle + " (" + pLessonNumber + ")" : "";
        }
    }
}
