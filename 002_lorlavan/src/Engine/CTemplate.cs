using System;
using System.Collections.Generic;
using System.Linq;

namespace lorlavan.src.service
{
    /// <summary>
    /// Lesson text made of the units of a source text (or of the given units): those with at most
    /// maxForeignShare of characters outside the alphabet (all when it is empty), shuffled if
    /// asked, one line per pass.
    /// </summary>
    public class CTemplate
    {
        public enum ETemplateUnitType { WORD }

        public string pText { get; private set; }
        /// <summary>
        /// The typed text is not shown (blind typing).
        /// </summary>
        public bool pBlind { get; private set; }

        public CTemplate(string text, IList<string> units, ETemplateUnitType unitType, string alphabet, int numOfPass, double maxForeignShare, bool blind, bool shuffle)
        {
            IEnumerable<string> list = (units ?? text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(u => alphabet == "" || u.Count(c => alphabet.IndexOf(c) < 0) <= maxForeignShare * u.Length);
            if (shuffle)
            {
                Random random = new Random();
                list = list.OrderBy(u => random.Next());
            }
            pText = string.Join("\n", Enumerable.Repeat(string.Join(" ", list), Math.Max(1, numOfPass)));
            pBlind = blind;
        }
    }
}
