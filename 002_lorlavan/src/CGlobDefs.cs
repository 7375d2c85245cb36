/*
 * Shared constants of the program, all of them compile-time except the mutable static gOldView.
 * They cover request parameter names and values, course codes, the '@' markers inside lesson texts
 * and the characters that replace them in statistics, fonts and sizes, version numbers, server
 * message modes, window colours and folder spellings. Const values are copied into every place
 * that uses them at compile time, so a changed value reaches only code that is rebuilt.
 */
namespace lorlavan.src
{
    internal class CGlobDefs
    {
        internal const string EXC_PARSE_INSTRUCTION = "Chyba pri parsovani instrukci";
        /// <summary>
        /// Parameter names and fixed values used in database requests.
        /// </summary>
        internal const string DB_PARAM_OLD_PASSWORD = "old_password";
        internal const string DB_PARAM_PASSWORD = "password";
        internal const string DB_PARAM_MODE = "mode";
        internal const string DB_PARAM_LANG = "lang";
        internal const string DB_PARAM_BLIND = "blind";
        internal const string DB_PARAM_ZAVYS = "injection";
        internal const string DB_VALUE_PREVIEW = "preview";
        internal const string DB_VALUE_READ = "read";
        internal const string DB_PARAM_PENALIZATION = "penalization";
        internal const string DB_PARAM_TYPE = "type";
        internal const string DB_PARAM_EXERCISE = "exercise";
        internal const string DB_PARAM_NEXT_EXERCISE = "nextExercise";
        internal const string DB_PARAM_FLAG = "flag";
        internal const string DB_PARAM_RESULT = "result";
        internal const string DB_ERR_WRONG_EXERCISE = "3";
        /// <summary>
        /// Course codes R1 to R7.
        /// </summary>
        internal const string DB_COURSE_R1 = "R1";
        internal const string DB_COURSE_R2 = "R2";
        internal const string DB_COURSE_R3 = "R3";
        internal const string DB_COURSE_R4 = "R4";
        internal const string DB_COURSE_R5 = "R5";
        internal const string DB_COURSE_R6 = "R6";
        internal const string DB_COURSE_R7 = "R7";
        /// <summary>
        /// Inline markers of lesson texts. MARK_NBPS and MARK_NBPS_NOSPACE are three characters
        /// long; MARK_NEWLINE and MARK_NEWLINE2 are two. PrepareText inserts MARK_NEWLINE2 to break
        /// long lines, and PrepareWordBreaks turns every line break into MARK_NBPS.
        /// </summary>
        internal const string MARK_UKNOWN = "@|";
        internal const string MARK_NBPS = "@! ";
        internal const string MARK_NBPS_NOSPACE = "@!|";
        internal const string MARK_NEWLINE = "@p";
        internal const string MARK_NEWLINE2 = "@n";
        /// <summary>
        /// English sample text containing one MARK_NBPS and one MARK_NEWLINE.
        /// </summary>
        internal const string SAMPLE_TEXT = "We already know@! how to measure@ptext length in TextBox. But if you'll try to do it in TextBlock, you'll discover, that there are no properties for text length. The only thing, can looks like measurement is Block.TextHeight, that for some reason returns always NaN. What to do? Let's look into textblock properties. ActualWidth will calculate the length of textblock and it's text, based on LayoutEngine. This means, that if you'll put it into StackPanel, ActualWidth will return the full StackPanel length, but not the length of the actual text. However, if the text is bigger that available space set by LayoutEngine, then ActualWidth property will return the actual text size. So, what to do? We can put start Width of TextBlock to 0 and then resize it by code. Not quit nice solution. Maybe, let TextBlock to calculate it width itself. A lot of code with MeasureOverride. Really not. Let's bind the TextBlock Width to it's Actual Width.";
        internal const string DEFAULT_TEXT_FONTFAMILY = "Courier New";
        internal const string DEFAULT_CHAR_FONTFAMILY = "Courier New";
        internal const string LESSON_STR = "LEKTION";
        /// <summary>
        /// Sample lesson: LESSON_STR and a number, a line of practice characters after "1LK:", then
        /// instructions with MARK_NBPS marks inside.
        /// </summary>
        internal const string SAMPLE_LESSON = "Lektion 286\n1LK: zj, zZímMyYhHcCrRuUpPiVvtTnN.eEoO_|lL\n@!Pismeno \"z\" piseme pravym ukazovackem na horni pismenne rade, vlevo od \"u\". Napiste \"juz\", \"jzu\", \"jnz\", a@! \"jzn\" (vse pravym ukazovackem) a@! dale znaky, ktere se objevi na obrazovce.We already know@! how to measure@ptext length in TextBox. ";
        internal const string INFO_PANEL_FONT = "Arial";
        internal const int INFO_PANEL_FONTSIZE = 13;
        internal const int INFO_PANEL_FONTSIZE_BLIND = 9;
        internal const int DEFAULT_VAL_PERFORMANCE = 150;
        internal const int PROGRESSBAR_DOG_YEAR = 13;
        /// <summary>
        /// User name that Main logs in before the App is created.
        /// </summary>
        internal const string TMP_USER = "temporary";
        /// <summary>
        /// Version "251" and its rough form "25" (251 -> 25); both are parsed as numbers.
        /// </summary>
        internal const string ZAVVY_VERSION = "251";
        /// <summary>
        /// Parsed to the number 25 and compared by CheckNewVersionAvailable with a tenth of the
        /// server's version.
        /// </summary>
        internal const string ZAVVY_ROUGH_VERSION = "25";
        /// <summary>
        /// Process name without version, for the second-instance check.
        /// </summary>
        internal const string ZAVVY_NO_VERSION_NAME = "lorlavan";
        /// <summary>
        /// Action, request and error type values sent in the error report from the courses window.
        /// </summary>
        internal const string ZAVVY_ACTION_UNKNOWN = "unknown";
        internal const string ZAVVY_ACTION_REQUEST = "request";
        internal const string ZAVVY_ERR_EXERCISE = "exercise";
        /// <summary>
        /// When the first message's MessageDownload.Download equals this value, CheckForUpdates
        /// starts the download without waiting for a click.
        /// </summary>
        internal const string ZAVVY_DOWNLOAD_AUTO = "auto";
        /// <summary>
        /// Courses of this category are not listed as lines; they show the IZav frame and start the
        /// pulse instead.
        /// </summary>
        internal const string ZAVVY_ITEM_DOG_YEAR = "dogyear";
        /// <summary>
        /// Looked for in the first message's text. Together with an optional update, it makes
        /// DownloadButton_Click only clear the list and keep the stored messages.
        /// </summary>
        internal const string ZAVVY_OPTION_CONFIRM_UPDATE = "CONFIRM_UPDATE";
        /// <summary>
        /// GetMessages modes: STANDARD when the courses window loads, STANDARD_SYNC when the IZav
        /// frame is clicked.
        /// </summary>
        internal const string MESSAGE_MODE_STANDARD = "standard";
        internal const string MESSAGE_MODE_STANDARD_SYNC = "standard_sync";
        /// <summary>
        /// Bit of the courses window among the windows the blind control drives.
        /// </summary>
        internal const int BLIND_CONTROL_VVYUKA_COURSES = 1;
        /// <summary>
        /// Resting opacity of the start button; the pulse animation runs from this value up to 1.0
        /// and back.
        /// </summary>
        internal const double BUTTON_NORMAL_OPACITY = 0.5;
        /// <summary>
        /// Three spellings tested with ordinal, case-sensitive Contains against the system
        /// directory path. When any of them matches, the IZav frame keeps its colours on hover.
        /// </summary>
        internal const string DIR_SVYUKA_lower = "svyuka";
        internal const string DIR_SVYUKA_upper = "SVYUKA";
        internal const string DIR_SVYUKA_text = "Svyuka";
        internal const string FILENAME_XMLWRONGWORD = "wrongword.xml";
        /// <summary>
        /// Colours of the course list and the records labels, for BrushConverter.
        /// </summary>
        internal const string LIST_COURSE_FACE_NORMAL = "#000000";
        internal const string LIST_COURSE_FACE_OPEN = "#1E90FF";
        internal const string LIST_COURSE_FACE_DIVIDER = "#808080";
        internal const string RECORDS_BUTTON_FOREGROUND = "#1E90FF";
        internal const string RECORDS_BUTTON_BACKGROUND = "#000000";
        /// <summary>
        /// Shown by CLessonController6 after a correct result.
        /// </summary>
        internal const string MSG_KEY1_CONTINUE = "Pro pokracovani stisknete 1";
        /// <summary>
        /// Lesson numbers, each followed by a comma, before which a TEST divider is listed.
        /// </summary>
        internal const string NO_LESSONS_DIVIDER = "10,20,30,";
        /// <summary>
        /// GetKeyStrokesCount weights in tenths of a keystroke: per character of the longest line
        /// and per marker.
        /// </summary>
        internal const double SUPER_STANDARD_CHR_LINE = 10;
        internal const double SUPER_NONSTD_CHR_LINE = 15;
        /// <summary>
        /// One character each that stands in the statistics for MARK_NBPS, MARK_NBPS_NOSPACE and
        /// the two newline marks.
        /// </summary>
        internal const string SUPER_REPSPACE_IN_STATISTIC = " ";
        internal const string SUPER_REPNOSPACE_IN_STATISTIC = "|";
        internal const string SUPER_REPNEWLINE_IN_STATISTIC = "\u00B6";
        /// <summary>
        /// The old view names the progress bars "mProgressBarN" instead of "ProgressBarN".
        /// </summary>
        internal static bool gOldView = false;
    }
}
