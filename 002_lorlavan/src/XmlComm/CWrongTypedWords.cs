/*
 * Holds a list of wrongly typed words behind the pWrongTypedWords property. TrimSpaces offers a
 * helper that cleans any such list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using lorlavan.src;

namespace lorlavan.src.XmlComm
{
    class CWrongTypedWords
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        List<string> mWrongTypedWords;

        public CWrongTypedWords(List<string> wrongTypedWords)
        {
            mWrongTypedWords = wrongTypedWords;
        }

        internal List<string> pWrongTypedWords
        {
            get { return mWrongTypedWords; }
            set { mWrongTypedWords = value; }
        }
        
        public CWrongTypedWords()
        {
        }

    #region XML Load, Save

        public void LoadFromElement(XmlElement element)
        {
            return;
        }

        public void Send()
        {
            return ;
        }

    #endregion

        public static List<string> DownloadWrongWords()
        {
            return null;
        }

        public static List<string> DownloadWrongWords(int size)
        {
            return null;
        }

        public static List<string> TrimSpaces(List<string> items)
        {
            // The result is a new list, and the input list is left unchanged. Order and duplicates
            // are kept, and entries that are empty or only whitespace are dropped. For example, ["
            // a ", "  ", "b", "b"] becomes ["a", "b", "b"]. The items list and each entry in it
            // must not be null, because foreach and Trim would throw.
            List<string> trimmedItems = new List<string>();
            foreach (string item in items)
            {
                string newItem = item.Trim();
                if (newItem.Length > 0)
                {
                    trimmedItems.Add(newItem);
                }
            }
            return trimmedItems;
        }
    }
}
