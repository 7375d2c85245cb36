using System;
using System.Windows;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;

namespace lorlavan.src
{
    /// <summary>
    /// Helper to help process focus issues on a control.
    /// Can be called during the loading event of the control to set the focus.
    /// </summary>
    static class FocusHelper
    {
        /// <summary>
        /// Focuses a control at once if visible, otherwise after the dispatcher has finished its
        /// queued work.
        /// </summary>
        public static void Focus(UIElement element)
        {
            // If the control is visible already we can
            // just tell it to set focus now
            if (element.IsVisible)
            {
                Keyboard.Focus(element);
                return;
            }

            // Otherwise put it on a queue
            // to set focus when the dispatcher gets to it.
            ThreadPool.QueueUserWorkItem(state =>
            {
                UIElement elem = (UIElement)state;
                // The pool thread cannot touch the element, so focusing is sent back to the
                // element's own dispatcher.
                elem.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle,
                    (System.Action)(() =>
                    {
                        elem.Focus();
                        Keyboard.Focus(elem);
                    }));
            }, element);
        }
    }
}
