using System;
using SLF;
using lorlavan.src.XmlComm;

namespace lorlavan.src
{
    /// <summary>
    /// Application errors, written into the program's one log (EvenLogger).
    /// </summary>
    public static class CApplicationLog
    {
        /// <summary>
        /// Logs the message with the server's error report as XML, when there is one.
        /// </summary>
        public static void LogError(string message, CError error)
        {
            EvenLogger.LogText(EvenLogger.EVEN_TYPE.ERROR, error == null ? message : message + " " + CXmlUtils.Serialize(error));
        }

        /// <summary>
        /// Logs an exception caught in className while doing title.
        /// </summary>
        public static void Log(this Exception e, string className, string title)
        {
            EvenLogger.LogText(EvenLogger.EVEN_TYPE.ERROR, className + " - " + title + ": " + e);
        }
    }
}
