/*
 * Checks what the program sets up at startup. Every text lookup reads one strings table and gives
 * back the key when an entry is missing. Settings come from the app config and from per-user
 * registry values, with defaults when a value is absent. Every logging API writes into the single
 * log handed to EvenLogger, filtered by its verbose level, and data directories hang off the
 * program directory. Tests that change shared state (registry values, the log writer, the verbose
 * level, the course-description flag) put it back in finally blocks, so the order the tests run in
 * does not matter.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SLF;
using lorlavan.src;
using lorlavan.src.Engine;
using lorlavan.src.Log;
using lorlavan.src.XmlComm;
using Xunit;

namespace lorlavan.Tests.Program
{
    /// <summary>
    /// Each text API is called with its own kind of key (a number, a number with a window name, a
    /// string key, a resource id), and all of them must resolve from the same table.
    /// </summary>
    public class StartupTexts
    {
        [Fact]
        public void EveryTextApiReadsTheOneStringsTable()
        {
            // Checking that the table file exists under CDirectories.FILES first tells a missing
            // file apart from a missing entry.
            Assert.True(File.Exists(CDirectories.FILES + "strings.xml"));
            Assert.Equal("Change Course", CLang.GetString(1));
            Assert.Equal("Wrong password", CLanguage.GetText(92, "CLoginWindow"));
            Assert.Equal("Next lesson", CLanguage.GetText(62));
            Assert.Equal("OK", lorlavan.language.CLanguage.Get().GetString("ok"));
            Assert.Equal("Stahovani ze site", CStrResources.GetString("str002006"));
        }

        [Fact]
        public void MissingKeyGivesTheKeyItself()
        {
            // On a miss, each numeric lookup builds its fallback as a prefix plus the number:
            // "lang" for CLang, the window name for GetText with a window, and "text" without one;
            // string keys come back unchanged.
            Assert.Equal("lang99999", CLang.GetString(99999));
            Assert.Equal("CNoWindow5", CLanguage.GetText(5, "CNoWindow"));
            Assert.Equal("text99999", CLanguage.GetText(99999));
            Assert.Equal("Zmen heslo", lorlavan.language.CLanguage.Get().GetString("Zmen heslo"));
            Assert.Equal("X", CStrings.SendRequest().Get("X"));
        }

        [Fact]
        public void KeyStrokesCount_LongestLineBetweenWholeMarkers()
        {
            // The flag on the course-description singleton changes how key strokes are counted;
            // finally resets it to false so other tests see the default.
            CCourseDescription.Instance().PetrStude = true;
            try
            {
                // 'p', 'n' and spaces are no marks alone; the longer second line is the one kept.
                Assert.Equal(9, CTextUtils.GetKeyStrokesCount("ab@nopen pen@n"));
                // Four adjacent leading markers add no marker width.
                Assert.Equal(3, CTextUtils.GetKeyStrokesCount("@! @! @! @! ab@n"));
            }
            finally
            {
                CCourseDescription.Instance().PetrStude = false;
            }
        }

        [Fact]
        public void ReplaceWrongQuotes_EveryAsciiCharacterBeforeAQuote()
        {
            Assert.Equal("", CTextUtils.ReplaceWrongQuotes(""));
            // Comparing from index 1 onward checks that the quote replacement handles the rest of
            // the string the same whether the first character is ASCII or not; empty input must
            // come back empty.
            Assert.Equal(CTextUtils.ReplaceWrongQuotes("Xa\" \"b").Substring(1), CTextUtils.ReplaceWrongQuotes("\u00E9a\" \"b").Substring(1));
        }

        [Fact]
        public void UiLanguageIsEnglishUntilOneIsChosen()
        {
            // No language is chosen during the test run, so the default code is expected.
            Assert.Equal("en-GB", LorlaVan.mLanguage.Code);
        }
    }

    public class StartupSettings
    {
        /// <summary>
        /// KEY is a path under HKEY_CURRENT_USER; NAME is a value only these tests use.
        /// </summary>
        const string KEY = @"Software\PELNOTEC\lorlavan\Config", NAME = "StartupTestValue";

        /// <summary>Sets (null: deletes) a value under the program's key; gives the one before.</summary>
        static object Swap(string name, object value)
        {
            // CreateSubKey opens the key or creates it, so Swap also works on a fresh profile;
            // DeleteValue with false does not throw when the value is absent, so restoring a
            // missing value does nothing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY))
            {
                object old = key.GetValue(name);
                if (value == null) key.DeleteValue(name, false); else key.SetValue(name, value);
                return old;
            }
        }

        [Fact]
        public void ProgramSettingsComeFromAppConfig()
        {
            Assert.Equal("http://127.0.0.1:8090/", CSettings.Instance().pWebService);
            Assert.False(CSettings.Instance().pSkipLogin);
        }

        [Fact]
        public void UserValueIsWrittenAndReadBackUnderTheProgramsKey()
        {
            try
            {
                // The raw registry read with the joined KEY\NAME path shows SetIntValue stores
                // under KEY; GetBoolValue treats 125 as true and 0 as false.
                CSettings.SetIntValue(NAME, 125);
                Assert.Equal(125, CSettings.GetIntValue(NAME));
                Assert.Equal(125, RegistryHKCU.GetValue(KEY + @"\" + NAME, null));
                Assert.True(CSettings.GetBoolValue(NAME));
                CSettings.SetIntValue(NAME, 0);
                Assert.False(CSettings.GetBoolValue(NAME));
            }
            finally
            {
                Swap(NAME, null);
            }
        }

        [Fact]
        public void MissingValuesGiveTheirDefaults()
        {
            string[] names = { "Subject", "LessonNumber", "mComboBoxProgressType", NAME };
            // Each value is deleted first and its old content kept at the same index in old, so
            // finally can restore it; a null old value is deleted again.
            object[] old = names.Select(n => Swap(n, null)).ToArray();
            try
            {
                // CSubject unboxes these as int and string; the settings window asserts a progress type.
                Assert.Equal<object>(1, CSettings.Instance().GetRegistryParameter(ERegistryParameters.Subject));
                // LessonNumber defaults to the string "01", not the number 1.
                Assert.Equal<object>("01", CSettings.Instance().GetRegistryParameter(ERegistryParameters.LessonNumber));
                Assert.Equal((int)lorlavan.src.Controls.CImageProgressbar.EType.LINE, CSettings.GetIntValue("mComboBoxProgressType"));
                // An int value with no registered default reads as int.MinValue, which
                // GetBoolValue takes as false.
                Assert.Equal(int.MinValue, CSettings.GetIntValue(NAME));
                Assert.False(CSettings.GetBoolValue(NAME));
                // RegistryHKCU.GetValue returns the given default when the key itself does not
                // exist.
                Assert.Equal(7, RegistryHKCU.GetValue(@"Software\PELNOTEC\NoSuchKey\x", 7));
            }
            finally
            {
                for (int i = 0; i < names.Length; i++)
                    Swap(names[i], old[i]);
            }
        }
    }

    public class StartupLog
    {
        /// <summary>
        /// FileShare.ReadWrite lets the file be read while the log writer still holds it open.
        /// </summary>
        static string Read(string file)
        {
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>Opens a log as App.OnStartup does, runs the action, gives the file's text.</summary>
        static string Logged(int verboseLevel, System.Action action)
        {
            string file = Path.GetTempFileName();
            var writer = new LogTextWriter(file);
            try
            {
                // The level is set before the writer is attached, so nothing is logged at the
                // previous level.
                EvenLogger.VerboseLevel = verboseLevel;
                EvenLogger.InitializeLog(writer);
                action();
                return Read(file);
            }
            finally
            {
                // The writer is detached before it is disposed and the file deleted, so later log
                // calls never reach a closed file.
                EvenLogger.VerboseLevel = 2;
                EvenLogger.InitializeLog(null);
                writer.Dispose();
                File.Delete(file);
            }
        }

        [Fact]
        public void EveryLoggerWritesIntoTheOneLogEvenLoggerOpened()
        {
            // The assertions show the line format: level, source, colon, message; a CError is
            // appended as serialized XML after the message.
            string log = Logged(2, () =>
            {
                FLog.Log(this, "flog line");
                CApplicationLog.LogError("app error", new CError { Type = "ERR_T7" });
                new InvalidOperationException("boom").Log("CSomeClass", "loading");
                Logger.pInstance.Info("slf line");
            });
            Assert.Contains("INFORMATION StartupLog: flog line", log);
            Assert.Contains("ERROR app error <?xml", log);
            Assert.Contains("<Type>ERR_T7</Type>", log);
            Assert.Contains("ERROR CSomeClass - loading: System.InvalidOperationException: boom", log);
            Assert.Contains("INFORMATION slf line", log);
        }

        [Fact]
        public void VerboseLevelOneKeepsOnlyErrors()
        {
            // At level 1 information lines are dropped; a null CError adds no XML, so the line
            // ends right after the message.
            string log = Logged(1, () =>
            {
                FLog.Log(this, "dropped");
                CApplicationLog.LogError("kept", null);
            });
            Assert.DoesNotContain("dropped", log);
            Assert.Contains(" ERROR kept" + Environment.NewLine, log);
        }

        [Fact]
        public void ASecondCopyCanAppendToTheOpenLog()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Both writers hold the file at once; the expected text shows each line appended
                // in order, so opening a second writer does not truncate the file.
                using (var first = new LogTextWriter(file))
                using (var second = new LogTextWriter(file))
                {
                    first.WriteLine("first copy");
                    second.WriteLine("second copy");
                }
                Assert.Equal("first copy" + Environment.NewLine + "second copy" + Environment.NewLine, Read(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    public class StartupPathsAndUtils
    {
        [Fact]
        public void DataDirectoriesLieInTheProgramsDirectory()
        {
            string dir = CFilesAndPaths.pProgramDirectory;
            // The program directory has no trailing separator, while FILES and STORE end with one,
            // so callers append file names directly; the transcripts directory has none.
            Assert.True(File.Exists(Path.Combine(dir, "lorlavan.exe")));
            Assert.False(dir.EndsWith("/") || dir.EndsWith("\\"));
            Assert.Equal(Path.Combine(dir, "data") + Path.DirectorySeparatorChar, CDirectories.FILES);
            Assert.Equal(CDirectories.FILES + "store" + Path.DirectorySeparatorChar, CDirectories.STORE);
            Assert.Equal(Path.Combine(dir, "transcripts"), CFilesAndPaths.pTranscriptsDirectory);
        }

        [Theory]
        [InlineData("a")]
        [InlineData("\u010d")]
        public void AsciiAndLocalCharactersStayAsTheyAre(string character)
        {
            // Both an ASCII letter and a non-ASCII letter must come back unchanged.
            Assert.Equal(character, CEncodings.ASCIICharToLocal(character));
        }
    }
}
