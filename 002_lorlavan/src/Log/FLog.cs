using SLF;

namespace lorlavan.src.Log
{
    /// <summary>
    /// Trace log of the main window, written into the program's one log (EvenLogger).
    /// </summary>
    public static class FLog
    {
        public static void Log(object sender, string message)
        {
            EvenLogger.LogText(EvenLogger.EVEN_TYPE.INFORMATION, sender.GetType().Name + ": " + message);
        }
    }
}
