using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace lorlavan.src.Engine
{
    /// <summary>
    /// Local log of the results of lesson LessonId: the summed value (errors) of each result name
    /// (the typed text).
    /// </summary>
    public class CLessonLogDB
    {
        public int LessonId;
        private Dictionary<string, int> mItems = new Dictionary<string, int>();

        /// <summary>
        /// Null when there is no log.
        /// </summary>
        public static CLessonLogDB LoadFromFile(string file)
        {
            if (!File.Exists(file))
                return null;
            XElement root = XElement.Load(file);
            CLessonLogDB db = new CLessonLogDB { LessonId = (int)root.Attribute("lesson") };
            foreach (XElement item in root.Elements("item"))
                db.mItems[(string)item.Attribute("name")] = (int)item.Attribute("value");
            return db;
        }

        public void SaveToFile(string file)
        {
            new XElement("log", new XAttribute("lesson", LessonId),
                mItems.Select(i => new XElement("item", new XAttribute("name", i.Key), new XAttribute("value", i.Value)))).Save(file);
        }

        /// <summary>
        /// Adds the results of the current lesson; the log of another lesson is started anew.
        /// </summary>
        public void Add(List<CResultItem> items)
        {
            if (LessonId != LorlaVan.mCurrentExercise)
            {
                mItems.Clear();
                LessonId = LorlaVan.mCurrentExercise;
            }
            foreach (CResultItem item in items)
            {
                int value;
                mItems.TryGetValue(item.pName, out value);
                mItems[item.pName] = value + item.pValue;
            }
        }

        /// <summary>
        /// Names with errors that hold one of the characters (any name when none are given), most
        /// errors first.
        /// </summary>
        public List<string> GetWorst(string charsToLearn)
        {
            return mItems.Where(i => i.Value > 0 && (charsToLearn == "" || i.Key.IndexOfAny(charsToLearn.ToCharArray()) >= 0))
                .OrderByDescending(i => i.Value).Select(i => i.Key).ToList();
        }

        public string GetWorstWord(string charsToLearn)
        {
            return GetWorst(charsToLearn).FirstOrDefault();
        }
    }
}
