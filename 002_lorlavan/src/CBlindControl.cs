using System;
using System.Runtime.InteropServices;

namespace lorlavan.src
{
    /// <summary>
    /// Blind control: the windows it drives, the line its blue cursor last stood on, and the
    /// screen colour inversion. Its state is kept in the raw configuration.
    /// </summary>
    public static class CBlindControl
    {
        [DllImport("Magnification.dll")]
        private static extern bool MagInitialize();
        [DllImport("Magnification.dll")]
        private static extern bool MagUninitialize();
        [DllImport("Magnification.dll")]
        private static extern bool MagSetFullscreenColorEffect(float[] effect);

        /// <summary>
        /// True when the blind control drives the window with this id (CGlobDefs.BLIND_CONTROL_*).
        /// </summary>
        public static bool CheckControl(int control)
        {
            return (CRawConfig.Instance.BlindControls & control) != 0;
        }

        /// <summary>
        /// The blue cursor starts at this line when the blind control takes the window again.
        /// </summary>
        public static void SetWindowLastBlueIndex(int index)
        {
            CRawConfig.Instance.Load();
            CRawConfig.Instance.LastBlueIndex = index;
            CRawConfig.Instance.Save();
        }

        /// <summary>
        /// Sets the full-screen colour effect back to identity, which ends an inversion. Windows
        /// before 8 has no such effect, so there is nothing to restore.
        /// </summary>
        public static void RestoreInversion()
        {
            var identity = new float[25];

            for (int i = 0; i < identity.Length; i += 6)
            {
                identity[i] = 1f;
            }

            try
            {
                if (MagInitialize())
                {
                    MagSetFullscreenColorEffect(identity);
                    MagUninitialize();
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
            }
        }
    }
}
