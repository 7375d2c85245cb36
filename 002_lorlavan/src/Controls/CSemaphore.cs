/*
 * An Image that keeps a semaphore state: ChangeState only stores it, and pState reads it back.
 */
using System.Windows.Controls;

namespace lorlavan.src.Controls
{
    public class CSemaphore : Image
    {
        private ESemaphoreState mState;

        public ESemaphoreState pState { get { return mState; } }

        public CSemaphore()
        {
        }

        public void ChangeState(ESemaphoreState state)
        {
            mState = state;
        }
    }
}
