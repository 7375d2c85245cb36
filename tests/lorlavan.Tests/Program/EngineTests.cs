/*
 * These tests check what the lesson engine leaves behind without WPF: the log file, the response
 * file and the Exercise row, plus the rules of templates, the clock, word positions, class files
 * and lesson texts. Items turns "name=count" pairs into CResultItem lists. Keep snapshots a file
 * and LorlaVan.mCurrentExercise, runs the test body without the file, and restores both. Db runs
 * one parameterized scalar command on its own connection, with arguments bound as @p0, @p1 and so
 * on. EngineLesson13Tests joins the WebService collection because it asks the service for lesson
 * patterns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using lorlavan.src;
using lorlavan.src.Engine;
using lorlavan.src.LogIn;
using lorlavan.src.service;
using lorlavan.src.XmlComm;
using MySqlConnector;
using Xunit;

namespace lorlavan.Tests.Program
{
    /// <summary>
    /// The lesson engine's jobs that run without WPF: lesson descriptions, controllers and
    /// CLessonEngine hold WPF fields and don't load under Mono, so their results (log file,
    /// Exercise row, response file) and the rules they rest on are tested here.
    /// </summary>
    public class EngineResultTests
    {
        static List<CResultItem> Items(string items)
        {
            // A null separator array splits on whitespace, so "ab=2 cd=0" gives the items ab with
            // 2 and cd with 0.
            return items.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .Select(i => i.Split('=')).Select(p => new CResultItem(p[0], int.Parse(p[1]))).ToList();
        }

        static void Keep(string file, System.Action body)
        {
            int exercise = LorlaVan.mCurrentExercise;
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                // Deleting the file first makes the body start without a log or response file.
                File.Delete(file);
                body();
            }
            finally
            {
                // The current exercise is global state that the bodies change, so it goes back
                // before the file is restored.
                LorlaVan.mCurrentExercise = exercise;
                File.Delete(file);
                if (saved != null)
                    File.WriteAllBytes(file, saved);
            }
        }

        [Fact]
        public void UpdateLogFile_SumsResultsOfTheLessonInTheLogFile()
        {
            Keep(CSettings.fileNameLog, () =>
            {
                LorlaVan.mCurrentExercise = 41;
                // Both updates belong to lesson 41, so the counts add up: ab 4, cd 0, xy 3.
                // GetWorst leaves out cd's zero and puts ab before xy.
                CSettings.UpdateLogFile(Items("ab=2 cd=0"));
                CSettings.UpdateLogFile(Items("ab=2 xy=3"));
                CLessonLogDB db = CLessonLogDB.LoadFromFile(CSettings.fileNameLog);
                Assert.Equal(41, db.LessonId);
                Assert.Equal(new[] { "ab", "xy" }, db.GetWorst(""));
            });
        }

        [Fact]
        public void UpdateLogFile_AnotherLessonStartsTheLogAnew()
        {
            Keep(CSettings.fileNameLog, () =>
            {
                LorlaVan.mCurrentExercise = 41;
                CSettings.UpdateLogFile(Items("ab=5"));
                // A different current exercise makes the next update replace the log, so only zz
                // from lesson 42 remains.
                LorlaVan.mCurrentExercise = 42;
                CSettings.UpdateLogFile(Items("zz=1"));
                CLessonLogDB db = CLessonLogDB.LoadFromFile(CSettings.fileNameLog);
                Assert.Equal(42, db.LessonId);
                Assert.Equal(new[] { "zz" }, db.GetWorst(""));
            });
        }

        /// <summary>
        /// With no chars, every word with errors counts: xy 3, then ab 1. With "ac", xy has neither
        /// letter, so it gives cd 2, then ab 1. With "c", only cd matches, and its 0 errors leave
        /// the list empty.
        /// </summary>
        [Theory]
        [InlineData("ab=1 cd=0 xy=3", "", "xy ab")]
        [InlineData("ab=1 cd=2 xy=3", "ac", "cd ab")]
        [InlineData("ab=1 cd=0", "c", "")]
        public void GetWorst_OnlyErrorsWithTheCharsMostFirst(string items, string chars, string worst)
        {
            CLessonLogDB db = new CLessonLogDB();
            db.Add(Items(items));
            Assert.Equal(worst, string.Join(" ", db.GetWorst(chars)));
            // GetWorstWord is the first word of GetWorst, or null when that list is empty.
            Assert.Equal(worst == "" ? null : worst.Split(' ')[0], db.GetWorstWord(chars));
        }

        [Fact]
        public void TerminateAction_WritesTheReportIntoTheResponseFile()
        {
            string file = CommunicationProtokol.Get().GetResponseFile().FullName;
            Keep(file, () =>
            {
                LorlaVan.mCurrentExercise = 3;
                new CTerminateAction("FAILED").Send();
                // The file must start with the bytes FF FE, the UTF-16 little-endian byte order
                // mark.
                Assert.Equal(new byte[] { 0xFF, 0xFE }, File.ReadAllBytes(file).Take(2));
                XElement exercise = XDocument.Load(file).Root.Element("Exercise");
                Assert.Equal(3, int.Parse((string)exercise.Attribute("Exercise")));
                Assert.Equal("FAILED", exercise.Value);
            });
        }

        /// <summary>
        /// The subclass reaches AddResultItems, and its fixed type 4 and number 9999 match the row
        /// that the theory creates.
        /// </summary>
        class ActionResult : CResutAction
        {
            public ActionResult(List<CResultItem> items) : base(4, 9999, 10000, items, 0, "OK") { }

            public void Add(lorlavan.src.XmlComm.Action action) { AddResultItems(action); }
        }

        static object Db(string sql, params object[] args)
        {
            using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < args.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, args[i]);
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The items become "A(1) ; 5;B(2) ; 0;". With no items, results stays NULL. An action with
        /// result -7 and 3 key presses adds "X(3) ; 7;".
        /// </summary>
        [Theory]
        [InlineData("A[1]=5 B[2]=0", 0, "OK|1|A(1) ; 5;B(2) ; 0;")]
        [InlineData("", 0, "OK|1|NULL")]
        [InlineData("", -7, "OK|1|X(3) ; 7;")]
        public void ResutActionSend_UpdatesTheExerciseRow(string items, int actionResult, string row)
        {
            const string where = " FROM Exercise WHERE exType=4 AND exNumber=9999 AND profileID=@p0 AND instanceID=@p1";
            object[] key = { LorlaVan.mActualProfile.ProfileID, LorlaVan.mActualProfile.mInstanceID };
            // REPLACE gives each run a fresh row for the key, whatever a failed earlier run left
            // there.
            Db("REPLACE INTO Exercise (exType, exNumber, profileID, instanceID) VALUES (4, 9999, @p0, @p1)", key);
            try
            {
                ActionResult action = new ActionResult(Items(items));
                if (actionResult != 0)
                    action.Add(new lorlavan.src.XmlComm.Action { Data = "X", mResult = actionResult, mTmpl = new CActionTemplate { mKeyPress = 3 } });
                action.Send();
                Assert.Equal(row, Db("SELECT CONCAT_WS('|', result, nthresult, IFNULL(results, 'NULL'))" + where, key));
            }
            finally
            {
                // The row is deleted in finally, so a failed assert leaves no test row behind.
                Db("DELETE" + where, key);
            }
        }
    }

    public class EngineRuleTests
    {
        [Theory]
        [InlineData("ab ba xy", "ab", 0.0, 2, "ab ba\nab ba")]
        [InlineData("ab ax xyz", "ab", 0.5, 1, "ab ax")]
        [InlineData("ab  cd\n!?", "", 0.0, 0, "ab cd !?")]
        public void Template_KeepsUnitsOfTheAlphabetOneLinePerPass(string text, string alphabet, double share, int passes, string lesson)
        {
            // Units spelt only with the alphabet's letters are kept, one line per pass: "ab ba"
            // twice. Share 0.5 also keeps "ax", half of whose letters are in "ab", but drops
            // "xyz". An empty alphabet with 0 passes keeps every unit and joins them with single
            // spaces.
            Assert.Equal(lesson, new CTemplate(text, null, CTemplate.ETemplateUnitType.WORD, alphabet, passes, share, false, false).pText);
        }

        [Theory]
        [InlineData(CClock.EClockUnit.KEY_PRESS1, 70, true, 70, true, "70 / 70")]
        [InlineData(CClock.EClockUnit.KEY_PRESS1, 70, true, 69, false, "69 / 70")]
        [InlineData(CClock.EClockUnit.KEY_PRESS1, 70, false, 80, false, "80 / 70")]
        [InlineData(CClock.EClockUnit.KEY_PRESS1, 0, true, 5, false, "5 / 0")]
        [InlineData(CClock.EClockUnit.SECOND, 1000, true, 5000, false, "0 / 1000")]
        public void Clock_BlocksAtItsLimitInItsUnit(CClock.EClockUnit unit, int limit, bool block, int presses, bool blocked, string shown)
        {
            // With blocking on, 70 presses reach the limit of 70 and block, but 69 don't. Without
            // blocking, 80 presses never block. A limit of 0 doesn't block. Key presses don't
            // count toward a limit in seconds, so it shows "0 / 1000".
            CClock clock = new CClock { blockWhenLimitReached = block };
            clock.UpdateLimit(unit, limit);
            for (int i = 0; i < presses; i++)
                clock.KeyPress();
            Assert.Equal(blocked, clock.pBlocked);
            Assert.Equal(shown, clock.ToString());
        }

        [Theory]
        [InlineData(2, "aa bb")]
        [InlineData(1, "aa")]
        [InlineData(0, "")]
        [InlineData(9, "aa bb cc")]
        public void BinSearchOfWordPosition_GivesThePrefixBeforeTheWord(int word, string prefix)
        {
            const string text = "aa bb cc dd";
            // BinSearch turns the word position into a character count: word 2 gives 5, the length
            // of "aa bb". Word 9, past the end, gives the text up to "cc".
            Assert.Equal(prefix, text.Substring(0, CLessonHelper.BinSearch(new CLessonText(text, 0).GetWordPosition(word), text)));
        }

        [Fact]
        public void GenerateFromFile_GivesTheWordsOfTheClassFile()
        {
            string file = Path.GetTempFileName();
            try
            {
                // The words are spread over lines with extra spaces; they are sorted before
                // comparing because their order isn't checked.
                File.WriteAllText(file, "c b\n a  d\n");
                Assert.Equal("a b c d", string.Join(" ", CFile.GenerateFromFile(file).Split(' ').OrderBy(w => w)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData("lesson_progress", 6)]
        [InlineData("lesson_attempts", 3)]
        [InlineData("lesson_end", 0)]
        public void LessonTexts_ExistAndTakeTheControllersValues(string key, int count)
        {
            // The text must differ from its key and must contain every argument from 11 on, so
            // each of the count placeholders is used.
            string text = string.Format(CStrResources.GetString(key), Enumerable.Range(11, count).Cast<object>().ToArray());
            Assert.NotEqual(key, text);
            for (int i = 11; i < 11 + count; i++)
                Assert.Contains(i.ToString(), text);
        }
    }

    [Collection("WebService")]
    public class EngineLesson13Tests
    {
        [Fact]
        public void Lesson13Steps_AreThePatternsOfTheWebService()
        {
            // Lesson 2's patterns come from the web service in this order.
            Assert.Equal(new[] { "asdf", "jkl", "ghei", "hlad" }, CLesson13DB.GetPatterns(2).pPatterns);
        }
    }
}
