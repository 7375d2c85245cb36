/*
 * These tests check the program's server communication through CNorrolorCommUtils: version and
 * update check, messages, courses and results, error answers, records, error reports, the local
 * message and word stores, content request types, and CResutAction's writes to the Exercise table.
 * CommDbTests checks the lesson progress mode, which CDbConnection derives from the stored results
 * of the logged-in user's profile. Row and Sql open their own MySQL connections to read or reset
 * rows. Tests that change a shared file, a database row or the logged-in user put it back in a
 * finally block. The WebService collection keeps the service tests from running in parallel with
 * other tests in that collection.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using lorlavan.src;
using lorlavan.src.Engine;
using lorlavan.src.LogIn;
using lorlavan.src.XmlComm;
using MySqlConnector;
using Xunit;

namespace lorlavan.Tests.Program
{
    /// <summary>The server communication against the stand-in, as the temporary user (App.Main).</summary>
    [Collection("WebService")]
    public class CommServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts logged in as the
        /// temporary user, even when an earlier test switched users.
        /// </summary>
        public CommServiceTests()
        {
            CUserController.Login(CGlobDefs.TMP_USER);
        }

        [Fact]
        public void VersionCheck_GivesServerVersionAndNoUpdate()
        {
            // The service answers version 251 with no error, and IsUpdateNecessary returns 0 with
            // no error for that answer.
            Assert.Equal(251, CNorrolorCommUtils.CheckVersion(out CError error));
            Assert.Null(error);
            Assert.Equal(0, CNorrolorCommUtils.IsUpdateNecessary(out error));
            Assert.Null(error);
        }

        [Fact]
        public void GetMessages_GivesTheMessagesOfModeAndVersion()
        {
            // Only one message exists for the standard mode, and its marquee shows the same text.
            CMessages messages = CNorrolorCommUtils.GetMessages(CGlobDefs.MESSAGE_MODE_STANDARD, out CError error);
            Assert.Null(error);
            CMessage message = Assert.Single(messages.Messages);
            Assert.Equal("Vitejte v kurzu psani vsemi deseti.", message.Message);
            Assert.Equal(message.Message, message.MessageMarquee.Text);
        }

        [Fact]
        public void GetUserCourses_GivesTheUsersCoursesAndResults()
        {
            // The service lists three courses in order; the first has three items and the third
            // has its own category.
            CCourses courses = CNorrolorCommUtils.GetUserCoursesItems();
            Assert.Equal(new[] { "Psani vsemi deseti I", "Psani vsemi deseti II", "Psi rok" }, courses.Items.Select(c => c.Name));
            Assert.Equal(3, courses.Items[0].Items.Count);
            Assert.Equal("dogyear", courses.Items[2].Category);

            // GetUserCoursesData returns the results as events, with each event's value and
            // timestamp read from the answer.
            List<CEvent> events = CNorrolorCommUtils.GetUserCoursesData(1).Events;
            Assert.Equal(3, events.Count);
            Assert.Equal(85, events[0].Value);
            Assert.Equal(new System.DateTime(2024, 3, 5, 9, 20, 0), events[0].Date);
        }

        [Fact]
        public void Courses_KeepOnlyBlindCourses()
        {
            XmlDocument doc = new XmlDocument();
            // Only the child with type 'blind' survives LoadFromElement; the 'web' child is
            // dropped even though count says 2.
            doc.LoadXml("<Courses count='2'><a1 type='web' design-module-editable='0' name='W'/><a2 type='blind' design-module-editable='3' name='B'/></Courses>");
            CCourses courses = new CCourses();
            courses.LoadFromElement(doc.DocumentElement);
            CCourse course = Assert.Single(courses.Items);
            Assert.Equal("B", course.Name);
            // Both pBlind and pZavys must be set for the kept course.
            Assert.True(course.pBlind && course.pZavys);
        }

        [Fact]
        public void ErrorAnswers_GiveNullAndErrServer()
        {
            try
            {
                // An unknown user name makes both course calls return null instead of throwing.
                CUserData.Instance().UserName = "nobody";
                Assert.Null(CNorrolorCommUtils.GetUserCoursesItems());
                Assert.Null(CNorrolorCommUtils.GetUserCoursesData(0));
            }
            finally
            {
                // Logging the temporary user back in keeps the shared CUserData right for the rest
                // of this test and for tests that follow.
                CUserController.Login(CGlobDefs.TMP_USER);
            }
            // An unknown action name is answered with ERR_SERVER by CheckOut.
            string xml = CXmlUtils.Serialize(CNorrolorCommUtils.CreateMessage("ACT_BOGUS", null, null));
            Assert.Equal(Enums.ERROR_CODE.ERR_SERVER, CNorrolorCommUtils.CheckOut(xml));
        }

        [Fact]
        public void CheckOutRecords_StoresTheRecordsBestFirst()
        {
            // Beside the tests the stand-in's data files and the program's stores share data/.
            string file = CDirectories.FILES + "records.xml", data = File.ReadAllText(file);
            // The records file is written by CheckOut, so the try block lets the finally block
            // restore its text whatever the asserts do.
            try
            {
                // This builds the request for the speed category's records from CJmena.
                CMessage message = CJmena.GetJmenoByEnum(Enums.ACTION_TYPE.ACT_REQUEST_RECORDS.ToString(), CJmena.ATTR_CATEGORY, CJmena.CATEGORY_SPEED.ToString());
                Assert.Equal(Enums.ERROR_CODE.ERR_OK, CNorrolorCommUtils.CheckOut(CXmlUtils.Serialize(message)));
                XmlElement root = CXmlUtils.Deserialize<XmlElement>(File.ReadAllText(file));
                List<XmlElement> records = root.GetElementsByTagName("Param").Cast<XmlElement>().ToList();
                // The stored Param elements come best first, with the first holding 312.
                Assert.Equal(new[] { "Jan Novak", "Temporary User" }, records.Select(r => r.GetAttribute("name")));
                Assert.Equal("312", records[0].InnerText);
            }
            finally
            {
                File.WriteAllText(file, data);
            }
        }

        [Fact]
        public void ErrorReport_IsSentWhenConnected()
        {
            Enums.ERROR_CODE? result = null;
            // Connect is expected to run the delegate before returning. If it never runs it,
            // result stays null and the assert fails.
            CNorrolorCommUtils.Connect(delegate
            {
                CMessage report = new CMessage { Action = CGlobDefs.ZAVVY_ACTION_UNKNOWN, Version = CGlobDefs.ZAVVY_VERSION };
                report.MessageError = new CError { Type = CGlobDefs.ZAVVY_ERR_EXERCISE, Request = CGlobDefs.ZAVVY_ACTION_REQUEST, ErrorMessages = new List<CErrorMessages>() };
                result = CNorrolorCommUtils.CheckOut(CXmlUtils.Serialize(report));
            });
            // An error report with an empty error list is still accepted with ERR_OK.
            Assert.Equal(Enums.ERROR_CODE.ERR_OK, result);
        }

        [Fact]
        public void MessageStore_HoldsTheClientRecord()
        {
            // Deleting the store file first makes GetTestMessages start from nothing and return an
            // empty list, not null.
            File.Delete(CDirectories.FILES + "mMessage.msg");
            Assert.Empty(CNorrolorCommUtils.GetTestMessages().Messages);

            // The prepared store holds one ACT_CLIENT_INFO message, whose "user" parameter carries
            // Environment.UserName.
            CNorrolorCommUtils.WriteMessageStore(CXmlStoreUtils.PrepareMessageStore());
            CMessage message = Assert.Single(CNorrolorCommUtils.GetTestMessages().Messages);
            Assert.Equal("ACT_CLIENT_INFO", message.Action);
            Assert.Contains(message.Params, p => p.Name == "user" && p.Value == System.Environment.UserName);
        }

        [Fact]
        public void WordStore_ReadsBackTheWords()
        {
            // The prepared word store holds no words, so reading it back gives an empty list.
            CNorrolorCommUtils.WriteWordStore(CXmlStoreUtils.PrepareWordStore());
            Assert.Empty(CWrongWordUtils.GetWrongWords());
            // Any serialized list of strings is read back in the same order.
            CNorrolorCommUtils.WriteWordStore(CXmlUtils.Serialize(new List<string> { "jablko", "klavesnice" }));
            Assert.Equal(new[] { "jablko", "klavesnice" }, CWrongWordUtils.GetWrongWords());
        }

        [Theory]
        [InlineData(2, "asdf,jkl,ghei,hlad")]
        [InlineData(99, "")]
        public void Lesson13Patterns_ComeFromTheService(int lesson, string patterns)
        {
            // An unknown lesson gives an empty pattern list, which joins to "".
            Assert.Equal(patterns, string.Join(",", CLesson13DB.GetPatterns(lesson).pPatterns));
        }

        /// <summary>CMainWindow.LoadByContent's requests, typed as CResponseHandler reads them.</summary>
        [Theory]
        [InlineData("log_in", EResponseType.DATA_PROFILE)]
        [InlineData("welcome", EResponseType.ACTION_SEND)]
        [InlineData("lesson", EResponseType.ACTION_SE)]
        [InlineData("bogus", EResponseType.FAULT)]
        public void ContentRequest_AnswerHasItsType(string content, EResponseType type)
        {
            // Each content value is sent in a get_file request with the user's names, and
            // GetResponseType classifies the answer; an unknown content is typed as FAULT.
            CXmlMessage action = new CXmlMessage(EActionType.GetResponse);
            action.Add(new CXmlActionParam("request", "get_file"));
            action.Add(new CXmlActionParam("content", content));
            action.Add(new CXmlActionParam("first_name", CUserData.Instance().UserFirstName));
            action.Add(new CXmlActionParam("second_name", CUserData.Instance().UserLastName));
            Assert.Equal(type, CCommResponse.GetResponseType(action.Send(CSettings.Instance().pWebService)));
        }

        [Fact]
        public void ResultAction_UpdatesOnlyItsExerciseRow()
        {
            // The filter pins exercise type 95, profile 1 and instance 1; the exercise number is
            // appended per query.
            const string where = "exType = 95 AND profileID = 1 AND instanceID = 1 AND exNumber = ";
            // The row's three columns are kept so the finally block can restore them.
            object[] old = Row(where + 3);
            try
            {
                // The result item "A[1]" with 5 is stored as "A(1) ; 5;", and nthresult becomes 1.
                new CResutAction(95, 3, 4, new List<CResultItem> { new CResultItem("A[1]", 5) }, "t-comm's report").Send();
                Assert.Equal(new object[] { "t-comm's report", 1, "A(1) ; 5;" }, Row(where + 3));
                // The row of exercise 1 with the same type and profile must not change.
                Assert.NotEqual("t-comm's report", Row(where + 1)[0]);
                // The second send, through the overload with the extra argument 2 and an empty
                // item list, leaves nthresult at 4.
                new CResutAction(95, 3, 4, new List<CResultItem>(), 2, "t-comm's report").Send();
                Assert.Equal(4, Row(where + 3)[1]);
            }
            finally
            {
                // The old values go back as strings, with DBNull turned into null so Update writes
                // NULL.
                CDBTools.Get().Update("Exercise", new[] { "result", "nthresult", "results" },
                    old.Select(v => v == System.DBNull.Value ? null : v.ToString()).ToArray(), where + 3);
            }
        }

        /// <summary>
        /// Row returns result, nthresult and results of the first row matching the filter; NULL
        /// columns come back as DBNull.Value.
        /// </summary>
        private static object[] Row(string where)
        {
            using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
            using (MySqlCommand command = new MySqlCommand("SELECT result, nthresult, results FROM Exercise WHERE " + where, connection))
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                reader.Read();
                return new[] { reader[0], reader[1], reader[2] };
            }
        }
    }

    /// <summary>
    /// CommDbTests logs in another user and writes that profile's results, then checks what
    /// GetLessonProgressMode derives from them.
    /// </summary>
    public class CommDbTests
    {
        /// <summary>
        /// As CMainWindow.LoadLesson after each lesson: the slot counts the lesson's "OK" results
        /// (CResutAction) of the logged-in user's profile, 0 once all are "OK".
        /// </summary>
        [Fact]
        public void LessonProgressMode_SlotFollowsTheOkResults()
        {
            CUserController.Login("jnovak");
            int user = CUserData.Instance().UserId;
            CDbConnection db = CDbConnection.Instance();
            // The test waits until the shared connection reports Open before querying it.
            Assert.Equal(ConnectionState.Open, db.WaitNewConnectionState(ConnectionState.Open));
            try
            {
                // One OK and one FAILED result for lesson 01 give the modes 1, 2 and 3, with
                // current mode 2. Lesson 02 has no results, so its current mode is 1.
                new CResutAction(4, 1, 41, "OK").Send();
                new CResutAction(41, 1, 95, "FAILED").Send();
                CLessonProgressModeInfo info = db.GetLessonProgressMode(user, 1, "01");
                Assert.Equal(new[] { 1, 2, 3, 2 }, new[] { info.FirstMode, info.SecondMode, info.ThirdMode, info.CurrentMode });
                Assert.Equal(1, db.GetLessonProgressMode(user, 1, "02").CurrentMode);

                // Once the failed step and the last step are sent as OK, every result is OK and
                // the current mode drops to 0.
                new CResutAction(41, 1, 95, "OK").Send();
                new CResutAction(95, 1, 2, "OK").Send();
                Assert.Equal(0, db.GetLessonProgressMode(user, 1, "01").CurrentMode);
            }
            finally
            {
                // This clears the user's rows for exercise 1, then logs the temporary user back in
                // for later tests.
                Sql("UPDATE Exercise SET result = NULL, nthresult = 0, results = NULL WHERE profileID = @u AND exNumber = 1", user);
                CUserController.Login(CGlobDefs.TMP_USER);
            }
        }

        [Theory]
        [InlineData(1, "99")]
        [InlineData(2, "01")]
        public void LessonProgressMode_UnknownLessonGivesNull(int subject, string lesson)
        {
            // Both an unknown lesson and an unknown subject give null rather than a default mode.
            CDbConnection db = CDbConnection.Instance();
            db.WaitNewConnectionState(ConnectionState.Open);
            Assert.Null(db.GetLessonProgressMode(1, subject, lesson));
        }

        internal static void Sql(string sql, object u, string p = null)
        {
            using (MySqlConnection connection = CDbConnection.Instance().GetConnection())
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@u", u);
                command.Parameters.AddWithValue("@p", p);
                command.ExecuteNonQuery();
            }
        }
    }
}
