using System.Threading;
namespace AlmeZo.Sip
{
    //
    // Description:
    //  Implementation of zero event
    //          This class is thread-safe
    //
    public class ZeroEvent
    {
        private int m_nRefCount;
        private EventWaitHandle m_ZeroEvent; 
        public ZeroEvent()
        {
            m_nRefCount = 0;
            // The event starts signalled because the count starts at zero, so Wait returns
            // immediately until the first Increment.
            m_ZeroEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
        }

        public void Increment()
        {
            // Only the 0 to 1 transition resets the event and only the 1 to 0 transition sets it;
            // a Decrement without a matching Increment leaves the count negative. The lock keeps
            // each count change and its Reset or Set together, so they cannot interleave.
            lock (m_ZeroEvent)
            {
                if (1 == Interlocked.Increment(ref m_nRefCount)) 
                {
                    m_ZeroEvent.Reset();
                }
            }
        }

        public void Decrement()
        {
            lock (m_ZeroEvent)
            {
                if (0 == Interlocked.Decrement(ref m_nRefCount)) 
                {
                    m_ZeroEvent.Set();
                }
            }
        }

        public void Wait(int nTimeout)
        {
            // The wait result is discarded, so callers cannot tell a timeout from reaching zero.
            m_ZeroEvent.WaitOne(nTimeout, false);
        }
    } // end of class ZeroEvent class
} // end of namespace AlmeZo.Sip
