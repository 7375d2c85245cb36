/*
 * Runs pending dispatcher work of the calling thread before returning.
 */
using System;
using System.Windows.Threading;

namespace lorlavan.src.Controls
{
    public static class DispatcherHelper
    {
        public static void DoEvents()
        {
            // Invoke blocks until this empty action runs, which happens only after queued
            // higher-priority work.
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }
    }
}
