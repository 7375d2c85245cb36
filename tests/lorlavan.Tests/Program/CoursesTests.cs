/*
 * These tests cover CRawConfig's XML file together with CUpdateConfigurator and CBlindControl,
 * which keep their state in it. CoursesRawConfig snapshots the file when xUnit creates the
 * instance for a test. Dispose then restores or deletes the file, resets the shared
 * CRawConfig.Instance and reloads it, so the singleton agrees with the file again. Each test
 * writes values through Save and reads them back through a fresh instance built by Loaded.
 * CoursesProgressAndClient checks CProgressDataItem's month summary, the client record in the
 * message store, and invoking a compare component method by name.
 */
using System;
using System.IO;
using System.Linq;
using lorlavan.src;
using lorlavan.src.XmlComm;
using Xunit;

namespace lorlavan.Tests.Program
{
    /// <summary>
    /// The raw configuration file is shared: each test starts from it as it was and puts it back.
    /// </summary>
    public class CoursesRawConfig : IDisposable
    {
        static readonly string FILE = CDirectories.FILES + "rawconfig.xml";
        /// <summary>
        /// The initializer runs once per test instance; null means the file didn't exist, and
        /// Dispose then deletes it.
        /// </summary>
        readonly string mSaved = File.Exists(FILE) ? File.ReadAllText(FILE) : null;

        public void Dispose()
        {
            if (mSaved == null) File.Delete(FILE); else File.WriteAllText(FILE, mSaved);
            CRawConfig raw = CRawConfig.Instance;
            // The values are reset before Load because Load keeps the current values when the file
            // is missing or unreadable, as the test at 443 shows.
            raw.FlagBlind = raw.UpdatePending = false;
            raw.BlindControls = raw.LastBlueIndex = 0;
            raw.Load();
        }

        static CRawConfig Loaded()
        {
            var raw = new CRawConfig();
            raw.Load();
            return raw;
        }

        [Fact]
        public void RawConfigIsSavedAndLoaded()
        {
            // UpdatePending is never set here and must load back as false.
            new CRawConfig { FlagBlind = true, BlindControls = 5, LastBlueIndex = 2 }.Save();
            CRawConfig raw = Loaded();
            Assert.True(raw.FlagBlind);
            Assert.False(raw.UpdatePending);
            Assert.Equal(5, raw.BlindControls);
            Assert.Equal(2, raw.LastBlueIndex);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UpdatePendingIsKeptInTheFileWithTheOtherValues(bool beforeDownload)
        {
            // Both ways of marking an update pending must keep FlagBlind and BlindControls that
            // were already in the file.
            new CRawConfig { FlagBlind = true, BlindControls = 1 }.Save();
            Assert.False(CUpdateConfigurator.LoadUpdatePending());
            if (beforeDownload)
                new CRawConfig().FixAccordingToUpdate();
            else
                CUpdateConfigurator.SetUpdatePending();
            Assert.True(CUpdateConfigurator.LoadUpdatePending());
            CRawConfig raw = Loaded();
            Assert.True(raw.UpdatePending && raw.FlagBlind);
            Assert.Equal(1, raw.BlindControls);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("<CRawConfig><FlagBlind>")]
        public void MissingOrUnreadableFileKeepsTheValues(string text)
        {
            // A null row deletes the file, and the other row writes truncated XML; in both cases
            // Load must leave the values set in memory.
            if (text == null) File.Delete(FILE); else File.WriteAllText(FILE, text);
            var raw = new CRawConfig { FlagBlind = true, LastBlueIndex = 4 };
            raw.Load();
            Assert.True(raw.FlagBlind);
            Assert.Equal(4, raw.LastBlueIndex);
        }

        [Fact]
        public void BlindControlDrivesItsWindowsAndKeepsTheBlueLine()
        {
            new CRawConfig { FlagBlind = true, BlindControls = CGlobDefs.BLIND_CONTROL_VVYUKA_COURSES }.Save();
            CRawConfig.Instance.Load();
            // CheckControl is true only for the saved control value; 2 is not enabled.
            Assert.True(CBlindControl.CheckControl(CGlobDefs.BLIND_CONTROL_VVYUKA_COURSES));
            Assert.False(CBlindControl.CheckControl(2));
            // SetWindowLastBlueIndex writes to the file, since a fresh instance reads 3 back
            // together with the unchanged FlagBlind.
            CBlindControl.SetWindowLastBlueIndex(3);
            CBlindControl.RestoreInversion(); // no magnifier here: nothing to restore
            CRawConfig raw = Loaded();
            Assert.Equal(3, raw.LastBlueIndex);
            Assert.True(raw.FlagBlind);
        }
    }

    public class CoursesProgressAndClient
    {
        [Fact]
        public void ServerResultsMakeAProgressItemAndAMonthWithoutResultsHasNoCourses()
        {
            var events = CXmlUtils.Deserialize<CEvents>("<CEvents>" +
                "<Event Course=\"blind1\" Category=\"standard\" Lesson=\"01\" Date=\"2024-03-04T09:15:00\" Value=\"40\" />" +
                "<Event Course=\"blind2\" Category=\"standard\" Lesson=\"02\" Date=\"2024-03-05T09:20:00\" Value=\"70\" />" +
                "<Event Course=\"blind1\" Category=\"standard\" Lesson=\"02\" Date=\"2024-03-06T09:20:00\" Value=\"90\" /></CEvents>");
            // From the three events of the month, Courses lists each course once in order of
            // appearance. Events keep their order and dates. Average is (40 + 70 + 90) / 3 ≈
            // 66.67.
            var item = new CProgressDataItem("03/2024", events.Events);
            Assert.Equal(new[] { "blind1", "blind2" }, item.Courses);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 20, 0), item.Events[1].Date);
            Assert.Equal(200 / 3.0, item.Average, 6);

            // A month with no events has null Courses, not an empty array, and an average of 0.
            var empty = new CProgressDataItem("04/2024", new CEvents().Events);
            Assert.Null(empty.Courses);
            Assert.Equal(0, empty.Average);
        }

        [Fact]
        public void ClientRecordGoesIntoTheMessageStore()
        {
            // The browser and OS version set on the singleton must appear in the store that
            // PrepareMessageStore builds.
            CClientPC pc = CClientPC.GetInstance();
            pc.Browser = "TestBrowser";
            pc.OSVersion = CSystemUtils.GetWindowsVersion();
            string xml = CXmlStoreUtils.PrepareMessageStore();
            Assert.Same(pc, CClientPC.GetInstance());
            // Each value must appear as whole element text between ">" and "<".
            foreach (string value in new[] { "TestBrowser", pc.OSVersion.ToString(), Environment.UserName, Environment.MachineName })
                Assert.Contains(">" + value + "<", xml);
        }

        [Fact]
        public void ComponentWithoutAMinimalVersionCheckNeedsNoUpdate()
        {
            // With no minimal-version check, the call by name must return true.
            Assert.True(CSystemUtils.InvokeCompareComponent("CheckConfigMinimalVersion"));
        }
    }
}
