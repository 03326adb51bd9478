using System;
using System.Threading;

namespace AlmeZo.GardeVan
{
    /// <summary>
    /// This class provides to our process a machine-wide locker based on a named mutex.
    /// Use it to avoid our various services accessing a shared file at the same time.
    /// </summary>
    public sealed class GlobalLocker : IDisposable
    {
        /// <summary>
        /// The global mutex, created in the constructor
        /// </summary>
        private Mutex m_mutex = null;

        /// <summary>
        /// In the initialization of this object, you will only want to
        /// specify a global name to create a global mutex
        /// </summary>
        /// <param name="GlobalMutexName">The name of this mutex</param>
        public GlobalLocker(string GlobalMutexName)
        {
            bool createdNew = false;
            m_mutex = new Mutex(false, GlobalMutexName, out createdNew);
            if (m_mutex != null)
            {
                // Blocks without timeout. If a prior holder exited without releasing, ownership
                // is taken all the same, so this object holds the mutex and Dispose releases it.
                try
                {
                    m_mutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }
            }
        }
        #region IDisposable Member
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~GlobalLocker()
        {
            Dispose(false);
        }
        private void Dispose(bool disposing)
        {
            // Only explicit disposal releases: ReleaseMutex throws unless called on the owning
            // thread, which the finalizer thread never is.
            if (m_mutex != null && disposing == true)
            {
                m_mutex.ReleaseMutex();
                m_mutex.Close();
                // Makes a repeated Dispose do nothing.
                m_mutex = null;
            }
        }
        #endregion
    }
}
