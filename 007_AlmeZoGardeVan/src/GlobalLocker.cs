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
        private Mutex m = null;

        /// <summary>
        /// In the initialization of this object, you will only want to
        /// specify a global name to create a global mutex
        /// </summary>
        /// <param name="GlobalMutexName">The name of this mutex</param>
        public GlobalLocker(string GlobalMutexName)
        {
            bool createdNew = false;
            m = new Mutex(false, GlobalMutexName, out createdNew);
            if (m != null)
            {
                // Blocks without timeout. If a prior holder exited without releasing, ownership
                // is taken all the same, so this object holds the mutex and Dispose releases it.
                try
                {
                    m.WaitOne();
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
            if (m != null && disposing == true)
            {
                m.ReleaseMutex();
                m.Close();
                // Makes a repeated Dispose do nothing.
                m = null;
            }
        }
        #endregion
    }
}
