using System;
using System.IO;

namespace lorlavan.src
{
    /// <summary>
    /// The program's directory, the transcripts beside it, and the current user's grade.
    /// </summary>
    public static class CFilesAndPaths
    {
        /// <summary>
        /// Without a trailing separator: callers append @"\language.lng".
        /// </summary>
        public static string pProgramDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
        }

        public static string pTranscriptsDirectory
        {
            get { return Path.Combine(pProgramDirectory, "transcripts"); }
        }

        public static int pGrade
        {
            get { return CUsers.mGrade; }
        }

        /// <summary>
        /// Grades 1 to 5.
        /// </summary>
        public static bool IsGrade12345plus()
        {
            return pGrade >= 1 && pGrade <= 5;
        }
    }
}
