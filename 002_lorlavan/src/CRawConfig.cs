using System.IO;

namespace lorlavan.src
{
    /// <summary>
    /// Raw configuration file of the program: blind mode, the pending update and the state of the
    /// blind control. Every change is load, modify, save, so fresh instances and Instance agree.
    /// </summary>
    public class CRawConfig
    {
        private static CRawConfig mInstance;

        public bool FlagBlind { get; set; }
        public bool UpdatePending { get; set; }
        /// <summary>
        /// One bit per window id (CGlobDefs.BLIND_CONTROL_*) that the blind control drives.
        /// </summary>
        public int BlindControls { get; set; }
        public int LastBlueIndex { get; set; }

        /// <summary>
        /// Loaded from the file on first use.
        /// </summary>
        public static CRawConfig Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CRawConfig();
                    mInstance.Load();
                }
                return mInstance;
            }
        }

        private static string FileName { get { return CDirectories.FILES + @"rawconfig.xml"; } }

        /// <summary>
        /// A missing or unreadable file leaves the values as they are.
        /// </summary>
        public void Load()
        {
            var raw = File.Exists(FileName) ? CXmlUtils.Deserialize<CRawConfig>(File.ReadAllText(FileName)) : null;

            if (raw != null)
            {
                FlagBlind = raw.FlagBlind;
                UpdatePending = raw.UpdatePending;
                BlindControls = raw.BlindControls;
                LastBlueIndex = raw.LastBlueIndex;
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllText(FileName, CXmlUtils.Serialize(this));
        }

        /// <summary>
        /// Before an automatic download: the update now under way is remembered as pending, so the
        /// next start does not take the update path again.
        /// </summary>
        public void FixAccordingToUpdate()
        {
            Load();
            UpdatePending = true;
            Save();
        }
    }
}
