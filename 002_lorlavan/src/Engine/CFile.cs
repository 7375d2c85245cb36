using System;
using System.IO;
using System.Linq;

namespace lorlavan.src.Engine
{
    public static class CFile
    {
        private static readonly Random mRandom = new Random();

        /// <summary>
        /// Lesson text from a class file: its words in random order.
        /// </summary>
        public static string GenerateFromFile(string path)
        {
            string[] words = File.ReadAllText(path).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return string.Join(" ", words.OrderBy(w => mRandom.Next()));
        }
    }
}
