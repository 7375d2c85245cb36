using System.Collections.Generic;

namespace DiffMatchPatch
{
    // Adds Splice and JavaSubstring to List<T> and string.
    // These methods help recreate Java functionality.
    internal static class CompatibilityExtensions
    {
        /// <summary>
        /// Works like the JavaScript array splice. It removes count items at start, inserts objects
        /// in their place, and returns the removed items.
        /// </summary>
        public static List<T> Splice<T>(this List<T> input, int start, int count, params T[] objects)
        {
            List<T> deletedRange = input.GetRange(start, count);
            input.RemoveRange(start, count);
            input.InsertRange(start, objects);

            return deletedRange;
        }

        /// <summary>
        /// Takes an exclusive end index instead of a length: "hello".JavaSubstring(1, 3) gives
        /// "el".
        /// </summary>
        public static string JavaSubstring(this string s, int begin, int end)
        {
            return s.Substring(begin, end - begin);
        }
    }
}
