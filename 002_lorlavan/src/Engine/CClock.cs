using System;

namespace lorlavan.src.service
{
    /// <summary>
    /// Lesson clock counting seconds since its start or key presses against a limit.
    /// </summary>
    public class CClock
    {
        public enum EClockUnit { SECOND, KEY_PRESS1 }

        public EClockUnit LimitUnit;
        public int StartLimit;
        public bool blockWhenLimitReached;
        private int mKeyPresses;
        private readonly DateTime mStart = DateTime.Now;

        /// <summary>
        /// Seconds or key presses so far, in the unit of the limit.
        /// </summary>
        public int pValue
        {
            get { return LimitUnit == EClockUnit.SECOND ? (int)(DateTime.Now - mStart).TotalSeconds : mKeyPresses; }
        }

        /// <summary>
        /// True once a blocking limit is reached.
        /// </summary>
        public bool pBlocked
        {
            get { return blockWhenLimitReached && StartLimit > 0 && pValue >= StartLimit; }
        }

        public void KeyPress()
        {
            mKeyPresses++;
        }

        public void UpdateLimit(EClockUnit unit, int value)
        {
            LimitUnit = unit;
            StartLimit = value;
        }

        public override string ToString()
        {
            return pValue + " / " + StartLimit;
        }
    }
}
