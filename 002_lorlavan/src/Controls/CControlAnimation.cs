namespace lorlavan.src.Controls
{
    /// <summary>
    /// Timing of the control animations.
    /// </summary>
    public static class CControlAnimation
    {
        /// <summary>
        /// Key-frame step of the slow animations in milliseconds.
        /// </summary>
        public const int LENGTHSTEP_SLOW = 100;
    }
}
