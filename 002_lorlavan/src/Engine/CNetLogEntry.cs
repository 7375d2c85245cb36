/*
 * Times one action for the log. Init records a description and the start time, Stop records the
 * elapsed time and an end text, and Log writes ToString at Info level, or at Error level once Stop
 * was given an exception. Init resets every field, so an entry can be reused.
 */
using System;
using SLF;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Engine
{
    internal class CNetLogEntry
    {
        protected string mInitDescription;
        protected string mStopDescription;
        protected DateTime mStartDate;
        protected TimeSpan mTimeSpan;
        protected Logger mLogger;
        protected bool mExcThrown;

        internal void Init(string initDescription, Logger logger)
        {
            mInitDescription = initDescription;
            mStopDescription = string.Empty;
            mLogger = logger;
            mStartDate = DateTime.Now;
            mTimeSpan = TimeSpan.Zero;
            mExcThrown = false;
        }

        internal CNetLogEntry(EActionType actionType, Logger logger)
        {
            Init(actionType, logger);
        }

        internal void Init(EActionType actionType, Logger logger)
        {
            Init(GetActionTypeDescription(actionType), logger);
        }

        private string GetActionTypeDescription(EActionType actionType)
        {
            return actionType.ToString();
        }

        internal void Stop(string stopDescription)
        {
            mTimeSpan = DateTime.Now - mStartDate;
            mStopDescription = stopDescription;
        }

        internal void Stop(Exception ex)
        {
            mExcThrown = true;
            // A null exception still marks the entry as an error, with an empty end text.
            Stop(ex == null ? string.Empty : ex.Message);
        }

        public override string ToString()
        {
            // Milliseconds are truncated: a stop 250.9 ms after the start shows "(250 ms)". Before
            // Stop is called, the end text is empty and the time is 0 ms.
            return string.Format("{0} - {1} ({2} ms)", mInitDescription, mStopDescription, (long)mTimeSpan.TotalMilliseconds);
        }

        internal void Log()
        {
            // Without a logger, nothing is written.
            if (mLogger == null)
                return;

            if (mExcThrown)
                mLogger.Error(ToString());
            else
                mLogger.Info(ToString());
        }
    }
}
